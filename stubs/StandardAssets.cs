// Small working replacements for Unity's Standard Assets, written from how the game's scripts
// call them: RigidbodyFirstPersonController (ground check and jump), FirstPersonController (a
// type only), CrossPlatformInputManager (named buttons), PauseMenu (MenuOff), and the legacy
// GUITexture type.
using UnityEngine;

namespace UnityEngine
{
    public class GUITexture : Behaviour { }
}

namespace UnityStandardAssets.Utility { }

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static bool GetButtonDown(string name) { return Input.GetButtonDown(name); }
    }
}

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour { }

    [RequireComponent(typeof(Rigidbody))]
    [RequireComponent(typeof(CapsuleCollider))]
    public class RigidbodyFirstPersonController : MonoBehaviour
    {
        public float groundCheckDistance = 0.1f;
        public float jumpForceThisTime = 10f;
        public bool m_Jump;
        public bool m_IsGrounded;
        public bool tightRopeJump;
        Rigidbody m_RigidBody;
        CapsuleCollider m_Capsule;

        public bool Grounded { get { return m_IsGrounded; } }

        void Start()
        {
            m_RigidBody = GetComponent<Rigidbody>();
            m_Capsule = GetComponent<CapsuleCollider>();
        }

        void FixedUpdate()
        {
            GroundCheck();
            if (m_IsGrounded && m_Jump)
            {
                m_RigidBody.velocity = new Vector3(m_RigidBody.velocity.x, 0f, m_RigidBody.velocity.z);
                m_RigidBody.AddForce(Vector3.up * jumpForceThisTime, ForceMode.VelocityChange);
                m_IsGrounded = false;
            }
            m_Jump = false;
        }

        void GroundCheck()
        {
            RaycastHit hit;
            m_IsGrounded = Physics.SphereCast(transform.position, m_Capsule.radius, Vector3.down, out hit,
                m_Capsule.height / 2f - m_Capsule.radius + groundCheckDistance, ~0, QueryTriggerInteraction.Ignore);
        }
    }
}

public class PauseMenu : MonoBehaviour
{
    public void MenuOff()
    {
        Time.timeScale = 1f;
    }
}
