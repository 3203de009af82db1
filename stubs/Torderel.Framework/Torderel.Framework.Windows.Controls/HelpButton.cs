// Stand-in for Torderel.Framework (WinForms "Extended" controls): the help button.
using System;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.Help;

namespace Torderel.Framework.Windows.Controls
{
    /// <summary>
    /// A button that opens the help page of its key through the help manager.
    /// </summary>
    public class HelpButton : Button
    {
        public IHelpManager HelpManager { get; set; }

        public string HelpKey { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (HelpManager != null && !string.IsNullOrEmpty(HelpKey))
            {
                var link = HelpManager.GetHelpLink(HelpKey);
                if (link != null)
                    link.Execute(new HelpObjectInfo(FindForm()));
            }
        }
    }
}
