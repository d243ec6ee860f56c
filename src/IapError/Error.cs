/*
 * Holds a request id, error code and message as public serializable fields, and renders them as a
 * labeled text block with one field per line.
 */
using System;
using System.Text;

namespace IapError
{
    [Serializable]
    [Obsolete("This class was obsoleted. Use InAppPurchaseOneStore instead.")]
    public class Error
    {
        public string requestId;
        public string errorCode;
        public string errorMessage;

        public override string ToString()
        {
            // A null field adds only its label, because string concatenation treats null as empty.
            StringBuilder builder = new StringBuilder("[Error]\n");
            builder.Append("requestId: " + requestId + "\n");
            builder.Append("errorCode: " + errorCode + "\n");
            builder.Append("errorMessage: " + errorMessage + "\n");
            return builder.ToString();
        }
    }
}
