// Stand-in for Torderel.Framework (messages): a message with its text and the parameters that
// replace the text's placeholders {0}, {1} ...; a text without placeholders is followed by the
// parameters.
using System;
using System.Globalization;

namespace Torderel.Framework.Messages
{
    public class MessageObject : IMessageObject
    {
        private object[] _textParams = new object[0];

        public MessageObject(string messageId)
        {
            Id = messageId;
            Text = messageId;
        }

        public string Id { get; private set; }

        public string MessageId
        {
            get { return Id; }
        }

        public string Text { get; set; }

        /// <summary>
        /// The name of the MessageSeverity value.
        /// </summary>
        public string Severity { get; set; } = MessageSeverity.Error.ToString();

        public string TextWithReplacedParameters
        {
            get
            {
                if (_textParams.Length == 0)
                    return Text;
                return Text.Contains("{0") ? string.Format(CultureInfo.CurrentCulture, Text, _textParams) : Text + " " + string.Join(" ", _textParams);
            }
        }

        public string FormattedTextWithReplacedParameters
        {
            get { return TextWithReplacedParameters; }
        }

        public string Identification
        {
            get { return Id; }
        }

        public bool HiddenByDefault { get; set; }

        public object Context { get; set; }

        // Set, the formatted text replaces the text with its parameters.
        public string FormattedText
        {
            get { return _formattedText ?? FormattedTextWithReplacedParameters; }
            set { _formattedText = value; }
        }

        private string _formattedText;

        public System.Collections.Generic.IList<string> Links { get; } = new System.Collections.Generic.List<string>();

        public void SetTextParams(params object[] textParams)
        {
            _textParams = textParams ?? new object[0];
        }
    }
}
