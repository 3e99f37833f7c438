/*
 * Maps raw error text to a friendlier message by looking for known tags in it. The static
 * constructor fills the list once. GetUserFriendlyMessage scans the entries in list order and
 * returns the first one with any matching tag.
 */
using System.Collections.Generic;

namespace DormeRia.PowerBI.Addins.AddInBase.UI.Forms
{
    internal static class UserFriendlyMessages
    {
        private static readonly List<UserFriendlyMessage> userFriendlyMessages;

        static UserFriendlyMessages()
        {
            userFriendlyMessages = new List<UserFriendlyMessage>();

            userFriendlyMessages.Add(new UserFriendlyMessage
            {
                Tags =
                    new List<string>
                    {
                        "endpointnotfoundexception",
                        "CommunicationException",
                    },
                Message =
                    "Não se encontra conectado em rede. Algumas funcionalidades, como por exemplo actualização de dados e envio, não estarão disponíveis desta forma.",

                HelpTasks =
                    new List<string>
                    {
                        "Verifique se tem acesso ao Insite.",
                        "Tente aceder ao site do simulador."
                    }

            });

        }

        /// <summary>
        /// Lowercases both the text and each tag, so matching ignores case, and uses substring
        /// search. A tag like CommunicationException therefore matches any text containing that
        /// type name. Null or empty text, and text with no matching tag, both return null.
        /// </summary>
        public static UserFriendlyMessage GetUserFriendlyMessage(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            text = text.ToLower();

            foreach (UserFriendlyMessage item in userFriendlyMessages)
            {
                foreach (string tag in item.Tags)
                {
                    if (text.Contains(tag.ToLower()))
                    {
                        return item;
                    }
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Tags drive the lookup, and ErrorForm uses Message in place of its own text. HelpTasks is not
    /// read by the lookup.
    /// </summary>
    internal class UserFriendlyMessage
    {
        public string Message { get; set; }
        public List<string> Tags { get; set; }
        public List<string> HelpTasks { get; set; }
    }
}
