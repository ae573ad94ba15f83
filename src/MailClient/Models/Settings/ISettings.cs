/*
 * Describes the stored delivery configuration handed to a message manager: which mail client
 * delivers, the server connection and credential values, SSL use, a pickup folder, a batch size
 * and the default sender.
 */
namespace MailClient.Models.Settings
{
    using Clients;
    public interface ISettings
    {
        int ID { get; set; }
        ClientFactory.MailClients DeliveryMethod { get; set; }
        string Exchange { get; set; }
        short Port { get; set; }
        string SMTPAccount { get; set; }
        string SMTPUserName { get; set; }
        string SMTPPassword { get; set; }
        bool EnableSSL { get; set; }
        string PickUpDirectory { get; set; }
        short BatchSize { get; set; }
        string FromAddress { get; set; }
        string FromAddressDisplayName { get; set; }
    }
}
