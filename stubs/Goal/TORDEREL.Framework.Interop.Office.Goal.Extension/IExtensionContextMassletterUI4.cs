// Stand-in for the Goal framework: the extension point of the mass-letter admin dialog. The
// dialog initializes the extension with the mass letter, asks it for an extra button (caption
// and click handler), lets it pre- and post-process documents, and tells it when it closes.
using System;
using TORDEREL.Framework.Interop.Office.Goal.Business;

namespace TORDEREL.Framework.Interop.Office.Goal.Extension
{
    public interface IExtensionContextMassletterUI4
    {
        void Initialize(IMassLetter massletter);
        void Deinitialize(IMassLetter massletter);
        void ExtendAdminDialogue(out string caption, out EventHandler eventHandler);
        string ProvideDialogCaption(IMassLetter2 massletter);
        string ProvideDialogCaption(IMassLetter3 massletter);
        void DialogClose(IMassLetter massletter);
        void DialogClose(IMassLetter2 massletter);
        void DialogClose(IMassLetter3 massletter);
        void Preprocess(IDocument document);
        void Postprocess(IDocument document);
    }
}
