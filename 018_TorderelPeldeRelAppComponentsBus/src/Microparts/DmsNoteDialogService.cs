/*
 * Drives a note dialog through a child work item that this service creates, runs and terminates
 * itself. Init discards any earlier work item and resets the result. The setters then pass title,
 * subject, number and note text to the work item, and ShowNotiz shows the dialog and keeps its
 * result. The work item is fetched lazily through NoteDialogWorkItem, so the first read after Init
 * is what creates and runs it. Every public method handles errors the same way: system exceptions
 * pass through untouched, and all others are recorded as technical errors and leave as
 * DmsAppComponentsBusinessException.
 */
using System;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.NoteDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.NoteDialog;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
#pragma warning disable 1591
  /// <summary>
  /// Notizdialog-Service.
  /// </summary>
  [Service(typeof(IDmsNoteDialogService))]
  [DmsService(typeof(INoteDialogService))]
  public sealed class DmsNoteDialogService : DmsBaseMicropartService, IDmsNoteDialogService, INoteDialogService
  {
    #region Implementation of IDmsNoteDialogService

    /// <summary>
    /// Goes through the guard, so reading the text before Init also creates and runs a work item.
    /// </summary>
    public string NoteText { get { GuardNoteDialogWorkItem(); return this.NoteDialogWorkItem.GetNoteText(); } }

    /// <summary>
    /// None after every Init; only ShowNotiz sets another value.
    /// </summary>
    public NoteDialogResult DialogResult { get; private set; }

    public bool Init(string bemerkung, string dateTimeStamp, NoteDialogMode mode)
    {
      try
      {
        // Terminating the old work item first means each Init starts from a fresh dialog instead
        // of reusing values set for an earlier note.
        ResetCurrentService();

        // With initialize set, the guard returns at once; the property access on the next line is
        // what creates and runs the new work item.
        GuardNoteDialogWorkItem(true);

        this.NoteDialogWorkItem.Init(bemerkung, dateTimeStamp, mode);
      }
      catch (Exception ex)
      {
        // Exceptions the helper treats as system ones are rethrown before anything is recorded, so
        // they keep their type and stack.
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, NoteDialogModule.ServiceInit, TraceCategory.Microparts, ex);

        // A business exception is rethrown unwrapped after recording; anything else is wrapped,
        // with the original kept as inner exception.
        if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
        {
          throw;
        }

        throw new DmsAppComponentsBusinessException("Error in Init -> see inner-exception", ex);
      }

      return true;
    }

    public void SetTitle(string title)
    {
      try
      {
        // The guard reads NoteDialogWorkItem, whose getter starts a work item when none exists, so
        // it throws only if the work item manager hands back null.
        GuardNoteDialogWorkItem();

        this.NoteDialogWorkItem.SetTitle(title);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, NoteDialogModule.ServiceSetTitle, TraceCategory.Microparts, ex);

        if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
        {
          throw;
        }

        throw new DmsAppComponentsBusinessException("Error in SetTitle -> see inner-exception", ex);
      }
    }

    public void SetBetreff(string subject)
    {
      try
      {
        GuardNoteDialogWorkItem();

        this.NoteDialogWorkItem.SetSubject(subject);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, NoteDialogModule.ServiceSetBetreff, TraceCategory.Microparts, ex);

        if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
        {
          throw;
        }

        throw new DmsAppComponentsBusinessException("Error in SetBetreff -> see inner-exception", ex);
      }
    }

    public void SetDokNr(string documentNumber)
    {
      try
      {
        GuardNoteDialogWorkItem();

        this.NoteDialogWorkItem.SetNumber(documentNumber);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, NoteDialogModule.ServiceSetDokNr, TraceCategory.Microparts, ex);

        if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
        {
          throw;
        }

        throw new DmsAppComponentsBusinessException("Error in SetDokNr -> see inner-exception", ex);
      }
    }
    
    public void SetNotizText(string noteText)
    {
      try
      {
        GuardNoteDialogWorkItem();

        this.NoteDialogWorkItem.SetNoteText(noteText);
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, NoteDialogModule.ServiceSetNotizText, TraceCategory.Microparts, ex);

        if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
        {
          throw;
        }

        throw new DmsAppComponentsBusinessException("Error in SetNotizText -> see inner-exception", ex);
      }
    }

    public NoteDialogResult ShowNotiz(bool show)
    {
      try
      {
        // The scope records the call as a business step, and its return value is set to the
        // result's name before the scope is disposed.
        using (var scope = DmsRecorder.RecordScope(Reasons.Business, NoteDialogModule.ServiceShowNotiz,
                                                   null, TraceCategory.Microparts, this))
        {
          GuardNoteDialogWorkItem();

          // Stored as well as returned so DialogResult can be read later; if ShowNoteDialog
          // throws, the previous value stays.
          this.DialogResult = this.NoteDialogWorkItem.ShowNoteDialog(show);

          scope.SetScopeReturnValue(this.DialogResult.ToString());
        }
      }
      catch (Exception ex)
      {
        if (DmsExceptionHelper.IsSystemException(ex))
        {
          throw;
        }

        DmsRecorder.RecordError(Reasons.Technical, NoteDialogModule.ServiceShowNotiz, TraceCategory.Microparts, ex);

        if (DmsExceptionHelper.IsOfType<DmsAppComponentsBusinessException>(ex))
        {
          throw;
        }
        
        throw new DmsAppComponentsBusinessException("Error in ShowNotiz -> see inner-exception", ex);
      }

      return this.DialogResult;
    }

    public void CloseNotiz()
    {
    }

    public void Dispose()
    {
      ResetCurrentService();
    }

    private IDmsNoteDialogWorkItem NoteDialogWorkItem
    {
      get
      {
        // The work item is requested under this service's WorkItem and started with Run before
        // first use; ResetCurrentService clears the field so that the next read makes a new one.
        if (this._noteDialogWorkItem == null)
        {
          this._noteDialogWorkItem = this.WorkItemManager.GetWorkItem<IDmsNoteDialogWorkItem>(this.WorkItem);
          this._noteDialogWorkItem.AsWorkItem().Run();
        }

        return this._noteDialogWorkItem;
      }
    }

    private void GuardNoteDialogWorkItem(bool initialize = false)
    {
      if (initialize || this.NoteDialogWorkItem != null)
      {
        return;
      }

      throw new DmsAppComponentsBusinessException("note-dialog-workitem is <null>!");
    }

    private void ResetCurrentService()
    {
      this.DialogResult = NoteDialogResult.None;

      // Only an existing work item is terminated; nulling the field afterwards makes the getter
      // create a fresh one.
      if (this._noteDialogWorkItem != null)
      {
        this._noteDialogWorkItem.AsWorkItem().Terminate();
        this._noteDialogWorkItem = null;
      }
    }

    #endregion


    private IDmsNoteDialogWorkItem _noteDialogWorkItem;
  }
#pragma warning restore 1591
}
