/*
 * A plain bag of mail settings behind ISettings. Port and BatchSize are short, so frmSettings caps
 * its number editors at short.MaxValue and casts the edited decimals back to short.
 */
namespace MailClient.Models.Settings
{
    using Clients;
    public class Settings : ISettings
    {
        public int ID { get; set; }
        public ClientFactory.MailClients DeliveryMethod { get; set; }
        public string Exchange { get; set; }
        public short Port { get; set; }
        public string SMTPAccount { get; set; }
        public string SMTPUserName { get; set; }
        public string SMTPPassword { get; set; }
        public bool EnableSSL { get; set; }
        public string PickUpDirectory { get; set; }
        public short BatchSize { get; set; }
        public string FromAddress { get; set; }
        public string FromAddressDisplayName { get; set; }
    }
}
