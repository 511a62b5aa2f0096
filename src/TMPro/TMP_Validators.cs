using System;
using UnityEngine;
using UnityEngine.Serialization;


namespace TMPro
{
    [System.Serializable]
    public class TMP_DigitValidator : TMP_InputValidator
    {
        /// <summary>
        /// Accepts only the digits 0 to 9, puts them in at the caret and moves the caret past them.
        /// Returning char 0 rejects the character.
        /// </summary>
        public override char Validate(ref string text, ref int pos, char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                text = text.Insert(pos, ch.ToString());
                pos += 1;
                return ch;
            }

            return (char)0;
        }
    }

    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // Digits only
            if ((ch < '0' || ch > '9'))
                return (char)0;

            //Get length
            int length = text.Length;

            // Only the iteration where i equals the current length appends anything; earlier ones
            // only overwrite pos. The last iteration therefore decides both the added text and the
            // caret.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    //  0 1 2 3 4 5 6 7
                    // ( x x x ) _ x x x
                    case 0:
                        // The first digit replaces the whole text. Example: '5' on empty text
                        // gives "(5" with the caret at 2.
                        if (i == length) text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) text += ch; // Insert at position 1
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) text += ch; // Insert at position 2
                        pos = 3;
                        break;
                    case 3:
                        // Example: "(12" plus '3' gives "(123) " with the caret at 6, after the
                        // inserted separator.
                        if (i == length) text += ch + ") "; // Insert at position 3
                        pos = 6;
                        break;
                    case 4:
                        if (i == length) text += ") " + ch; // Insert at position 4
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) text += " " + ch; // Insert at position 5
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) text += ch; // Insert at position 6
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) text += ch; // Insert at position 7
                        pos = 8;
                        break;
                    case 8:
                        // Example: "(123) 456" plus '7' gives "(123) 4567-" with the caret at 10.
                        if (i == length) text += ch + "-"; // Insert at position 8
                        pos = 10;
                        break;
                    case 9:
                        if (i == length) text += "-" + ch; // Insert at position 9
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) text += ch; // Insert at position 10
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) text += ch; // Insert at position 11
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) text += ch; // Insert at position 12
                        pos = 13;
                        break;
                    case 13:
                        if (i == length) text += ch; // Insert at position 13
                        pos = 14;
                        break;
                }
            }

            // From a length of 14 upward no case matches, so the text is left unchanged.
            return ch;
        }
    }
}
