using System;
using System.Windows.Forms;

namespace MailClient.Clients
{
    /// <summary>
    /// This class is used to create the new SMTP, Exchange or pickup directory BaseClient object
    /// </summary>
    /// <remarks>The new client object returned is based on user input.</remarks>
    public class ClientFactory
    {
        public enum MailClients
        {
            SMTP,
            Exchange,
            PickUpDirectory
        }

        /// <summary>
        /// Only the arguments for the chosen client type are used; the rest are ignored, so callers
        /// may pass null or 0 for them.
        /// </summary>
        public static BaseClient CreateClientObject(            
            MailClients clientType,
            string exchangeHost, 
            int exchangePort, 
            string SMTPAccount, 
            string SMTPUserName, 
            string SMTPPassword,
            bool enableSSL,
            string path)
        {
            //do a switch on type of Client to return
            switch (clientType)
            {
                case MailClients.SMTP:
                    return new SMTP(SMTPAccount, SMTPUserName, SMTPPassword, enableSSL);
                case MailClients.Exchange:
                    return new Exchange(exchangeHost, exchangePort);
                case MailClients.PickUpDirectory:
                    return new PickUp(path);
                // This is reached only for a value outside the three named members, such as an int
                // cast to MailClients. It shows a message box and returns null, so callers must
                // check for null.
                default:
                    string msg = "Invalid Mail Client '{0}'";
                    MessageBox.Show(String.Format(msg, clientType.ToString()),
                        "Invalid Mail Client");
                    return null;
            }
        }
    }
}
