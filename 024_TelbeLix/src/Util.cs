using System;
using System.Xml.Serialization;
using System.Globalization;

namespace TelbeLix
{
    /// <summary>
    /// Contains utilities used by RFID classes.
    /// </summary>
    internal class Util
    {
        #region Public_Methods

        /// <summary>
        /// Convert the decimal antenna port to hex code.
        /// </summary>
        /// <param name="antennaPort">decimal value</param>
        /// <returns>Hex code corresponding to the antenna port</returns>
        public static byte GetAntennaHexCode(Int32 antennaPort)
        {
            //  ANTENNA     DESCRIPTION
            //  1           160 (0xA0)
            //  2           176 (0xB0)
            //  3           192 (0xC0)
            //  4           208 (0xD0)
            //  5           161 (0xA1)
            //  6           177 (0xB1)
            //  7           193 (0xC1)
            //  8           209 (0xD1)
            byte antennaIndex = 0x0;

            // Ports 1-4 set the high nibble to A-D with low nibble 0, and ports 5-8 repeat A-D
            // with low nibble 1. For port 6: (6-1)%4 = 1 gives B and (6-1)/4 = 1 gives 1, so the
            // result is 0xB1.
            if (antennaPort == 1)
            {
                return 0xA0;
            }
            else if (antennaPort == 2)
            {
                return 0xB0;
            }
            else if (antennaPort == 3)
            {
                return 0xC0;
            }
            else if (antennaPort == 4)
            {
                return 0xD0;
            }
            else if (antennaPort == 5)
            {
                return 0xA1;
            }
            else if (antennaPort == 6)
            {
                return 0xB1;
            }
            else if (antennaPort == 7)
            {
                return 0xC1;
            }
            else if (antennaPort == 8)
            {
                return 0xD1;
            }

            // Any port outside 1-8, including 0 and negatives, falls through to 0x00.
            return antennaIndex;
        }


        /// <summary>
        /// Convert percentage to decibel.
        /// </summary>
        /// <param name="power">Power in percentage</param>
        /// <returns>Power in decibel</returns>
        public static Int32 ConverPercentagePowerToDB(Int32 power)
        {
            // Only these exact percentages are mapped. A value between steps, such as 30, does not
            // round to a neighbour and falls through to 0.
            if (power == 100)
            {
                return 255;
            }
            else if (power == 89)
            {
                return 247;
            }
            else if (power == 79)
            {
                return 239;
            }
            else if (power == 71)
            {
                return 235;
            }
            else if (power == 63)
            {
                return 231;
            }
            else if (power == 56)
            {
                return 222;
            }
            else if (power == 50)
            {
                return 215;
            }
            else if (power == 45)
            {
                return 206;
            }
            else if (power == 40)
            {
                return 199;
            }
            else if (power == 35)
            {
                return 183;
            }
            else if (power == 32)
            {
                return 175;
            }
            else if (power == 28)
            {
                return 167;
            }
            else if (power == 25)
            {
                return 159;
            }
            else if (power == 22)
            {
                return 151;
            }
            else if (power == 20)
            {
                return 143;
            }
            else if (power == 18)
            {
                return 135;
            }
            else if (power == 16)
            {
                return 127;
            }
            else if (power == 14)
            {
                return 119;
            }
            else if (power == 13)
            {
                return 111;
            }
            else if (power == 11)
            {
                return 103;
            }
            else if (power == 10)
            {
                return 95;
            }
            else if (power == 9)
            {
                return 87;
            }
            else if (power == 8)
            {
                return 79;
            }
            else if (power == 7)
            {
                return 71;
            }
            else if (power == 6)
            {
                return 55;
            }
            else if (power == 5)
            {
                return 47;
            }
            else if (power == 4)
            {
                return 31;
            }

            // Unlisted percentages, including 0 and values above 100, return 0.
            return 0;
        }


        /// <summary>
        /// Return the error message corresponding to the error byte.
        /// </summary>
        /// <param name="errorCode">Error code</param>
        /// <returns>Error message</returns>
        public static string GetErrorCode(byte errorCode)
        {
            // Codes outside 0xF0-0xF7 and 0xFF leave the message as string.Empty, not null.
            string errorMessage = string.Empty;

            if (errorCode == 0xf0)
            {
                errorMessage = "Invalid command parameter(s)";
            }
            else if (errorCode == 0xf1)
            {
                errorMessage = "Insufficient data";
            }
            else if (errorCode == 0xf2)
            {
                errorMessage = "Command no supported";
            }
            else if (errorCode == 0xf3)
            {
                errorMessage = "Antenna fault. Antenna not present or shorted";
            }
            else if (errorCode == 0xf4)
            {
                errorMessage = "DSP timeout";
            }
            else if (errorCode == 0xf5)
            {
                errorMessage = "DSP Error";
            }
            else if (errorCode == 0xf6)
            {
                errorMessage = "DSP idle";
            }
            else if (errorCode == 0xf7)
            {
                errorMessage = "Zero power";
            }
            else if (errorCode == 0xfF)
            {
                errorMessage = "Undefined error";
            }
            return errorMessage;
        }
        #endregion

        #region Private_Classes

        /// <summary>
        /// Utility class to convert hex strings 2 bytes arrays
        /// </summary>
        internal class HexEncoding
        {
            #region Private_Methods
            /// <summary>
            /// Converts a hex string of one or two characters into a byte
            /// </summary>
            /// <param name="hex">hex</param>
            /// <returns>equivalent byte</returns>
            static private byte HexToByte(string hex)
            {
                // One or two characters only. A single digit such as "F" parses to 15.
                if (hex.Length > 2 || hex.Length <= 0)
                    throw new ArgumentException("hex must be 1 or 2 characters in length");
                // NumberStyles.HexNumber accepts both cases. A non-hex character throws
                // FormatException.
                byte newByte = byte.Parse(hex, NumberStyles.HexNumber);
                return newByte;
            }

            #endregion

            #region Public_Methods
            /// <summary>
            /// Counts the bytes represented by the hex string
            /// </summary>
            /// <param name="hexString">hex string</param>
            /// <returns>number of bytes</returns>
            static public int GetByteCount(string hexString)
            {
                // Characters that are not hex digits are skipped, not rejected, so "AB-CD" counts
                // 4 digits.
                int numHexChars = 0;
                char c;
                // count only A-F, 0-9 characters
                for (int i = 0; i < hexString.Length; i++)
                {
                    c = hexString[i];
                    if (IsHexDigit(c))
                        numHexChars++;
                }
                // if odd number of characters, discard last character
                if (numHexChars % 2 != 0)
                {
                    // A dangling nibble is dropped to match GetBytes. "ABC" counts 3 digits,
                    // rounds to 2, and gives 1 byte.
                    numHexChars--;
                }
                return numHexChars / 2; // 2 characters per byte
            }

            /// <summary>
            /// Converts the hex string into byte array
            /// </summary>
            /// <param name="hexString">hex string</param>
            /// <param name="discarded">discarded</param>
            /// <returns>byte array</returns>
            static public byte[] GetBytes(string hexString, out int discarded)
            {
                // discarded counts both the skipped non-hex characters and a dropped trailing
                // digit. "0x1A2" keeps "01A2", returns { 0x01, 0xA2 } and reports 1 discarded.
                discarded = 0;
                string newString = "";
                char c;
                // remove all none A-F, 0-9, characters
                for (int i = 0; i < hexString.Length; i++)
                {
                    c = hexString[i];
                    if (IsHexDigit(c))
                        newString += c;
                    else
                        discarded++;
                }
                // if odd number of characters, discard last character
                if (newString.Length % 2 != 0)
                {
                    discarded++;
                    // After this the length is even, so the pair loop below never reads past the
                    // end.
                    newString = newString.Substring(0, newString.Length - 1);
                }

                // An input with no hex digits yields an empty array, not null.
                int byteLength = newString.Length / 2;
                byte[] bytes = new byte[byteLength];
                string hex;
                int j = 0;
                for (int i = 0; i < bytes.Length; i++)
                {
                    // j advances two characters per output byte, so bytes[i] comes from characters
                    // 2i and 2i+1.
                    hex = new String(new Char[] { newString[j], newString[j + 1] });
                    bytes[i] = HexToByte(hex);
                    j = j + 2;
                }
                return bytes;
            }

            /// <summary>
            /// Converts the byte into Hex ASCII string
            /// </summary>
            /// <param name="bytes">byte array</param>
            /// <returns>hex representation of byte string</returns>
            static public string ToString(byte[] bytes)
            {
                string hexString = "";
                for (int i = 0; i < bytes.Length; i++)
                {
                    // "X2" always gives two uppercase digits per byte, so 0x0A becomes "0A". An
                    // empty array returns "".
                    hexString += bytes[i].ToString("X2");
                }
                return hexString;
            }


            /// <summary>
            /// Check whether the string in hex format or not
            /// </summary>
            /// <param name="hexString">string that needs to be verified</param>
            /// <returns>true if hex, else false</returns>
            static public bool InHexFormat(string hexString)
            {
                // An empty string has no failing character and returns true.
                bool hexFormat = true;

                foreach (char digit in hexString)
                {
                    if (!IsHexDigit(digit))
                    {
                        hexFormat = false;
                        break;
                    }
                }
                return hexFormat;
            }


            /// <summary>
            /// Checks whether the character is a hex digit
            /// </summary>
            /// <param name="c">hex character</param>
            /// <returns>is hex?</returns>
            static public bool IsHexDigit(Char c)
            {
                int decClusterA;
                int decClusterB;
                int decChar;
                int A;
                int Zero;
                A = Convert.ToInt32('A');
                Zero = Convert.ToInt32('0');

                // convert to uppercase
                c = Char.ToUpper(c);
                // The case is folded first, so 'a'-'f' pass the same test as 'A'-'F'.
                decChar = Convert.ToInt32(c);

                // 0-9 (48-57), A-F (65-70)
                decClusterA = A;
                decClusterB = Convert.ToInt32(Zero);

                // The code accepts A-F as code points 65-70 and 0-9 as 48-57. Every other
                // character is rejected.
                if (decChar >= decClusterA && decChar < (decClusterA + 6))
                {
                    return true;
                }
                else if (decChar >= decClusterB && decChar < (decClusterB + 10))
                {
                    return true;
                }

                return false;
            }

            #endregion
        }
        #endregion
    }
}
