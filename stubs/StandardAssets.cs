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

    /// <summary>The player's body as the game's scripts see it: each fixed step it is grounded when
    /// a ray down from its centre finds something solid within a tenth of a metre below its
    /// capsule, and a jump asked for with m_Jump is made only then. m_Jump is cleared either way.</summary>
    public class RigidbodyFirstPersonController : MonoBehaviour
    {
        public float jumpForceThisTime = 10f;
        public bool m_Jump;
        public bool m_IsGrounded;
        public bool tightRopeJump;

        public bool Grounded { get { return m_IsGrounded; } }

        void FixedUpdate()
        {
            float reach = GetComponent<CapsuleCollider>().height / 2f + 0.1f;
            RaycastHit below;
            m_IsGrounded = Physics.Raycast(transform.position, Vector3.down, out below, reach, Physics.DefaultRaycastLayers, QueryTriggerInteraction.Ignore);
            if (m_IsGrounded && m_Jump)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.up * jumpForceThisTime, ForceMode.VelocityChange);
                m_IsGrounded = false;
            }
            m_Jump = false;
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
