/*
 * Holds the note dialog's state: the note text before and after editing, the modify stamp, the
 * subject, the number and a mode that never reads as none.
 */
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
#pragma warning disable 1591

  [Service(typeof(IDmsNoteDialogStateHandler))]
  public sealed class DmsNoteDialogStateHandler: DmsBaseMicropartService, IDmsNoteDialogStateHandler
  {
    #region Implementation of IDmsNoteDialogStateHandler
    
    public string OriginalNoteText { get; set; }

    public string ModifyStamp { get; set; }

    /// <summary>
    /// Getter and setter both map none to Edit, and the setter also maps any value outside the enum
    /// to Edit; after Reset the getter returns Edit and writes it back into the field.
    /// </summary>
    public NoteDialogMode Mode
    {
      get
      {
        if (_noteDialogMode == NoteDialogMode.none)
        {
          _noteDialogMode = DefaultMode;
        }
        return _noteDialogMode;
      }
      set
      {
        // Assigning the value already held changes nothing.
        if (_noteDialogMode != value)
        {
          if (Enum.IsDefined(typeof(NoteDialogMode), value))
          {
            _noteDialogMode = value;
          }
          else
          {
            _noteDialogMode = DefaultMode;
          }

          if (_noteDialogMode == NoteDialogMode.none)
          {
            _noteDialogMode = DefaultMode;
          }
        }
      }
    }


    public string Subject { get; set; }

    public string Number { get; set; }

    public string ResultingNoteText { get; set; }

    /// <summary>
    /// Sets the mode back to none so the getter falls back to Edit; ResultingNoteText is not
    /// cleared here and keeps its value.
    /// </summary>
    public void Reset()
    {
      _noteDialogMode = NoteDialogMode.none;
      this.ModifyStamp = null;
      this.Number = null;
      this.Subject = null;
      this.OriginalNoteText = null;
    }
    
    #endregion

    #region Class memebers

    private const NoteDialogMode DefaultMode = NoteDialogMode.Edit;
    private NoteDialogMode _noteDialogMode;

    #endregion
  }
#pragma warning restore 1591
}
