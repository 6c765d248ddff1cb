using System;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace IxraTia.Sante.Helpers
{
    /// <summary>
    /// Classe utilitaire des chaines des caractères concernant seulement l'application santé 
    /// </summary>
    public static class StringHelper
    { 

        /// <summary>
        /// Capitalises each word: first letter upper, the rest lower. Null, empty and one-character
        /// strings come back unchanged.
        /// </summary>
        public static string CamelCase(this string chaine)
        {
            if (!string.IsNullOrEmpty(chaine) && chaine.Length > 1)
            {
                // Spaces win over hyphens. When both are present only spaces split, so a
                // hyphenated part keeps its later letters lower-case: "AB-CD EF" gives "Ab-cd Ef
                // ".
                if (chaine.Contains(" "))
                {
                    var tabStr = chaine.Split(' ');
                    chaine = "";
                    foreach (var item in tabStr)
                    {
                        // Empty pieces from repeated separators are dropped. Every kept word is
                        // followed by the separator, so the result ends with one.
                        if (!string.IsNullOrEmpty(item))
                            chaine += item.Substring(0, 1).ToUpper() + item.Substring(1).ToLower() + " ";
                    }
                }
                else if (chaine.Contains("-"))
                {
                    var tabStr = chaine.Split('-');
                    chaine = "";
                    foreach (var item in tabStr)
                    {
                        if (!string.IsNullOrEmpty(item))
                            chaine += item.Substring(0, 1).ToUpper() + item.Substring(1).ToLower() + "-";
                    }
                }
                else
                {
                    chaine = chaine.Substring(0, 1).ToUpper() + chaine.Substring(1).ToLower();
                }
            }

            return chaine;
        }
        /// <summary>
        /// Dots are stripped first. Only a 10-character result is split into pairs, e.g.
        /// "01.23.45.67.89" becomes "01 23 45 67 89". Other lengths come back without dots and
        /// without spaces.
        /// </summary>
        public static string TelephoneFormat(string chaine)
        {
            if (!string.IsNullOrEmpty(chaine) && chaine.Length > 1)
            {
                chaine = chaine.Replace(".", "");
                if (chaine.Length == 10)
                {
                    // Inserts run right to left so each index still refers to the unspaced string.
                    chaine = chaine.Insert(8, " ");
                    chaine = chaine.Insert(6, " ");
                    chaine = chaine.Insert(4, " ");
                    chaine = chaine.Insert(2, " ");
                }
            }

            return chaine;
        }
        public static string IBANFormat(string chaine)
        {
            if (!string.IsNullOrEmpty(chaine) && chaine.Length > 1)
            {
                // Only values longer than 24 characters are grouped. The first 24 go in blocks of
                // four and the rest stays as one block, so 27 characters become six groups of four
                // plus three.
                if (chaine.Length > 24)
                {
                    // Right-to-left order keeps every index relative to the original string.
                    chaine = chaine.Insert(24, " ");
                    chaine = chaine.Insert(20, " ");
                    chaine = chaine.Insert(16, " ");
                    chaine = chaine.Insert(12, " ");
                    chaine = chaine.Insert(8, " ");
                    chaine = chaine.Insert(4, " ");
                }
            }

            return chaine;
        }

        /// <summary>
        /// Test l'adresse email est valide ou pas
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static bool IsValidEmail(string email)
        {
            bool result = true;
            try
            {
                // MailAddress rejects malformed input with FormatException, and an empty or null
                // one with ArgumentException. The regex then requires a bare local@domain form,
                // so display-name forms that MailAddress accepts still fail.
                new System.Net.Mail.MailAddress(email);
                result = true;
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                result = false;
            }

            if (result)
                result = Regex.IsMatch(email, @"^[a-zA-Z0-9.!#$%&'*+\/=?^_`{|}~-]+@[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?(?:\.[a-zA-Z0-9](?:[a-zA-Z0-9-]{0,61}[a-zA-Z0-9])?)*$", RegexOptions.IgnoreCase);

            return result;
        }


        /// <summary>
        /// Null or empty counts as valid, so the number is optional. Otherwise it must start with 0
        /// or +, then digits 1-9, with later groups optionally split by one dash, dot or space.
        /// </summary>
        public static bool IsValidTelFormat(string tel)
        {
            if (!string.IsNullOrEmpty(tel))
            {
                // Verify if the phone number is french type but with extensible norm + FR, BE, CH, LX..
                return Regex.IsMatch(tel, @"^(0|\+)[1-9]+([-. ]?[0-9]+)*$");
            }
            else return true;
        }
        /// <summary>
        /// Test si le format du code postal valide ou pas
        /// </summary>
        /// <param name="cp"></param>
        /// <returns></returns>
        public static bool IsValidCodePostalFormat(string cp)
        {
            // Exactly five or six digits. A null argument makes Regex.IsMatch throw.
            return Regex.IsMatch(cp, @"^[0-9]{5,6}$");
        }


        /// <summary>
        /// Changer null String par empty String
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ChangeNullToEmptyString(string str)
        {
            return string.IsNullOrEmpty(str)
                    ? ""
                    : str;

        }



        /// <summary>
        /// Transformer une chain normal a une chaine CDATA  
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string ConvertToCDATAString(string str)
        {
            // Each non-word character is wrapped in its own CDATA section, except braces, comma,
            // space, slash, double quote and colon. So "a&b" gives "a<![CDATA[&]]>b". Letters,
            // including accented ones, digits and underscore pass through. Null or empty gives "".
            var regex = new Regex(@"\W");
            var cDATAStr = "";
            if (!string.IsNullOrEmpty(str))
                foreach (var c in str.ToCharArray())
                {
                    if (c != '{' &&
                        c != '}' &&
                        c != ',' &&
                        c != ' ' &&
                        c != '/' && c != '"' && c != ':' && regex.IsMatch(c.ToString()))
                    {
                        cDATAStr += "<![CDATA[" + c + "]]>";
                    }
                    else
                        cDATAStr += c;
                }

            return cDATAStr;
        }

    }
}
