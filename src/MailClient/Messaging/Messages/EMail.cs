/*
 * A mail message whose body is placed according to its format: HTML text goes into a single
 * alternate view and plain text into Body. Both constructors set the format first, because
 * CreateView reads it. The recipient constructor adds only addresses that MailAddress can parse.
 */
namespace MailClient.Messaging.Messages
{
    using System.Collections.Generic;
    using System.Net.Mail;
    public class EMail : MailMessage
    {
        public enum BodyFormats
        {
            PLAIN = 0,
            HTML = 1
        }
        private BodyFormats _bodyFormat = BodyFormats.PLAIN;

        public EMail(BodyFormats format, string body)
        {
            BodyFormat = format;
            CreateView(body);
        }

        public EMail(BodyFormats format, string body, List<string> recipients)
        {
            BodyFormat = format;
            CreateView(body);
            foreach(string r in recipients)
            {
                // Addresses that fail to parse are skipped silently. One that parses but is
                // rejected by To.Add aborts construction with an ArgumentException naming the
                // address.
                if (ValidEMailAddress(r))
                {
                    try { To.Add(r); }
                    catch (System.Exception ex)
                    {
                        string msg = string.Format("{0}{1}Address:{2}", ex.Message, System.Environment.NewLine, r);
                        throw new System.ArgumentException(msg);
                    }
                }
            }
        }

        private void CreateView(string body)
        {
            // Clearing first leaves at most one view, so the HTML view is always
            // AlternateViews[0].
            this.AlternateViews.Clear();
            switch (_bodyFormat)
            {
                case BodyFormats.HTML:
                    this.AlternateViews.Add(AlternateView.CreateAlternateViewFromString(body, null, "text/html"));
                    break;
                case BodyFormats.PLAIN:
                    Body = body;
                    break;
            }
        }

        public BodyFormats BodyFormat 
        { 
            get { return _bodyFormat; } 
            set 
            { 
                _bodyFormat = value;
                // Keeps IsBodyHtml in step with the format; setting the format alone does not
                // rebuild the view.
                this.IsBodyHtml = _bodyFormat == BodyFormats.HTML;
            } 
        }
        /// <summary>
        /// Reports whether the MailAddress constructor accepts the string; any exception, including
        /// one for null or empty input, gives false.
        /// </summary>
        public static bool ValidEMailAddress(string address)
        {
            bool valid = false;
            try
            {
                new MailAddress(address);
                valid = true;
            } 
            catch (System.Exception) { }

            return valid;

        }

    }
}
