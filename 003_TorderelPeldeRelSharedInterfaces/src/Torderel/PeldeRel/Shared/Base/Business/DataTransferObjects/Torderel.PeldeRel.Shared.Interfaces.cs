/*
 * Defines shared contracts for the document system. DmsDtoProxy is a RealProxy: it forwards each
 * call made through its transparent proxy to a wrapped object by reflection, then tells that
 * object the call happened. A family of serializable exceptions follows; DmsDataProviderException
 * searches its inner-exception chain for a message ID, looks that ID up in a work item's message
 * manager and shows either the message or a plain exception dialog. DmsProtocol and DmsTracer each
 * keep a lazily created dictionary that maps Guid handles to components from DmsServiceProvider;
 * callers initialize to get a handle, write through it, and terminate it to dispose and unregister
 * the component. DmsExceptionHelper lets their catch-all handlers rethrow out-of-memory and
 * similar failures unchanged. EnvironmentSupport holds process-wide objects, one of which can be
 * set only once.
 */
namespace Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects {
  using System;
  using System.Diagnostics;
  using System.Runtime.Remoting.Proxies;
  using System.Runtime.Remoting.Messaging;
  using System.Reflection;

  using Torderel.PeldeRel.Shared.Interfaces;
  
  /// <summary>
  /// The DMS data transfer object proxy implements a decorator proxy (Proxy Pattern) that
  /// transparently encapsulates the invocation of <see cref="IDmsDataTransferObject"/>s.
  /// 
  /// It is the extension point for performing pre- and post-processing for method invocation on DTOs.
  /// Currently it implements the <see cref="IMethodInvocationNotifiable"/> protocol.
  /// </summary>
  public sealed class DmsDtoProxy : RealProxy
  {
    /// <summary>
    /// The target of every intercepted call, and also the object checked for
    /// IMethodInvocationNotifiable, so the target is told about calls made on itself.
    /// </summary>
    private readonly object _dtoDecorated;

    /// <summary>
    /// The type passed to RealProxy decides what the transparent proxy can be cast to; as for any
    /// RealProxy it must be an interface or a MarshalByRefObject type. dtoDecorated is not checked
    /// against that type here; if the target cannot take a reflected call, MethodInfo.Invoke
    /// throws, and the outer catch in Invoke returns that exception to the caller.
    /// </summary>
    public DmsDtoProxy(object dtoDecorated, Type type) : base(type) {
      _dtoDecorated = dtoDecorated;
    }

    /// <summary>
    /// The core of a transparent proxy: <see cref="System.MarshalByRefObject"/>.
    /// This method receives all calls and controls their execution.
    /// 
    /// Note that this method is a general message-sink and that the client does not have to know about the proxies!
    /// </summary>
    /// <param name="msg"></param>
    /// <returns></returns>
    public override IMessage Invoke(IMessage msg) {

      // create the return message
      ReturnMessage returnMessage = null;

      // check if it is a method-call
      IMethodCallMessage msgMethodCall = msg as IMethodCallMessage;
      // Only method-call messages are handled; for any other kind of message returnMessage stays
      // null and null is handed back.
      if (msgMethodCall != null) {
        // get the parts out of the method-call-message
        MethodInfo methodInfo = msgMethodCall.MethodBase as MethodInfo;
        // MethodBase is a MethodInfo for ordinary methods and property accessors; any other
        // MethodBase fails the cast and gets a DmsServiceProviderException return message, and
        // nothing is invoked.
        if (methodInfo != null) {
          // if possible, invoke the method
          try {

            // invoke
            object result;
            // The target is called with all of the message's arguments, but the ReturnMessage
            // built below carries no out-arguments, so values a target writes to ref or out
            // parameters are not passed back through this proxy.
            try {
              // Notification comes after this line and runs only when the call succeeds, so a
              // target that throws is never notified. An exception thrown by
              // NotifyMethodInvocation is caught by the outer catch and reaches the caller even
              // though the method itself already ran.
              result = methodInfo.Invoke(_dtoDecorated, msgMethodCall.Args);
            }
            catch (TargetInvocationException tie) {
              // unwind exception!
              if (tie.InnerException != null) {
                // Reflection wraps whatever the target throws in TargetInvocationException.
                // Rethrowing the inner exception means the outer catch puts the target's own
                // exception into the return message, so code using the transparent proxy catches,
                // for example, an ArgumentException from a setter rather than the reflection
                // wrapper.
                throw tie.InnerException;
              }
              // Reached only when the wrapper has no inner exception; the wrapper itself then goes
              // into the return message.
              throw;              
            }

            // do we have to inform "subscribers" about method invocation?
            if (_dtoDecorated is IMethodInvocationNotifiable) {
              // send notification
              ((IMethodInvocationNotifiable)_dtoDecorated).NotifyMethodInvocation(methodInfo, msgMethodCall.InArgs);
            }

            // create return-message
            returnMessage = new ReturnMessage(result, null, 0, msgMethodCall.LogicalCallContext, msgMethodCall);

          }
          catch (Exception e) {
            // a normal exception occurred
            returnMessage = new ReturnMessage(e, msgMethodCall);
          }
        }
        else {
          // no method-info in the message
          returnMessage = new ReturnMessage(new DmsServiceProviderException("method-call WITHOUT method-info!"), msgMethodCall);
        }
      }

      // return the return-message
      return returnMessage;
    }
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;

  // base class for document-list-description
  public sealed class DocumentListDescription {
    public String Title { get; set; }   // title of document-list!
    public String Notice { get; set; }  // notice (what is presented in DL)
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;
  using System.Security.Permissions;

  /// <summary>
  /// Base Dms Exception.
  /// </summary>
  [Serializable]
  public class DmsBaseException : Exception {
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsBaseException"/> class.
		/// </summary>
		public DmsBaseException() : base() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsBaseException"/> class.
		/// </summary>
		/// <param name="message">message.</param>
		public DmsBaseException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsBaseException"/> class.
		/// </summary>
		/// <param name="message">message.</param>
		/// <param name="innerException">innerExcptions.</param>
		public DmsBaseException(string message, Exception innerException) : base(message, innerException) {}

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsBaseException"/> class.
    /// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsBaseException(SerializationInfo info, StreamingContext context) : base(info, context) {
      AdditionalData = info.GetString("AdditionalData");
      IsRootCause = info.GetBoolean("IsRootCause");
      ErrorCode = info.GetInt32("ErrorCode");
		}
    #endregion

    /// <summary>
    /// One more parameter for additional data
    /// </summary>
    public string AdditionalData { get; set; }

    /// <summary>
    /// Root cause flag to keep track where the exception initially was thrown
    /// </summary>
    public bool IsRootCause { get; set; }

    /// <summary>
    /// error code, when specified
    /// </summary>
    public int ErrorCode { get; set; }

    /// <summary>
    /// <see cref="SecurityPermission"/> for serialization.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
        // Formatters call GetObjectData directly, so a null info is rejected with an
        // ArgumentNullException that names the parameter before the base class writes any state.
        if (info == null) {
			throw new ArgumentNullException("info");
		}
		base.GetObjectData(info, context);
		info.AddValue("AdditionalData", AdditionalData);
		info.AddValue("IsRootCause", IsRootCause);
		info.AddValue("ErrorCode", ErrorCode);
	}
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;

  /// <summary>
  /// Business Exception that simplifies Exception handling between layers.
  /// Contains additional features for Dms handling like status bar control etc.
  /// </summary>
  [Serializable]
  public class DmsBusinessException : DmsBaseException {
    
    #region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsBusinessException"/> class.
		/// </summary>
		public DmsBusinessException() {}

    /// <summary>
		/// Initializes a new instance of the <see cref="DmsBusinessException"/> class.
		/// </summary>
    /// <param name="message">message.</param>
		public DmsBusinessException(string message) : base(message) {}

    /// <summary>
		/// Initializes a new instance of the <see cref="DmsBusinessException"/> class.
		/// </summary>
    /// <param name="message">message.</param>
    /// <param name="innerException">innerExcptions.</param>
    public DmsBusinessException(string message, Exception innerException) : base(message, innerException) {}

    /// <summary>
		/// Initializes a new instance of the <see cref="DmsBusinessException"/> class.
		/// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsBusinessException(SerializationInfo info, StreamingContext context) : base(info, context) {
		}
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using System.Collections.Generic;
  using System.Text;
  using System.Runtime.Serialization;
  using Torderel.Framework.Diagnostics;
  using Torderel.Framework.Diagnostics.Exceptions;
  using Torderel.Framework.WorkItemModel;
  using Torderel.Framework.PresentationModel;
  using Torderel.Framework.Messages;
  using System.Security.Permissions;
  
  /// <summary>
  /// Exception class for Dms Data-Provider 
  /// </summary>
  [Serializable]
  public class DmsDataProviderException : FrameworkException {
    #region fields
    /// <summary>
    /// Always written through the IsMessage setter, which also switches the display style;
    /// assigning the field directly would leave flag and style out of step.
    /// </summary>
    private bool _isMessage;
    /// <summary>
    /// Format arguments for the registered message text; null or an empty array means the text is
    /// shown without SetTextParams.
    /// </summary>
    private object[] _messageParams;
    /// <summary>
    /// Key into the message manager's registry. Only a non-empty value makes this exception a match
    /// in GetTopDmsDataProviderException.
    /// </summary>
    private string _messageId;
    #endregion

    #region Overridden Implementations
    /// <summary>
    /// <see cref="SecurityPermission"/> for serialization.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      // Lets FrameworkException write its state first, then adds this class's own fields.
      base.GetObjectData(info, context);
      info.AddValue("DmsMessageId", _messageId);
      info.AddValue("DmsIsMessage", _isMessage);
      info.AddValue("DmsMessageParams", _messageParams, typeof(object[]));
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataProviderException"/> class.
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="message"></param>
    /// <param name="isMessage"></param>
    public DmsDataProviderException(string messageId, string message, bool isMessage = false)
       : base(messageId, message) {
      // The ID goes to the base constructor and is also kept here, because the message lookup
      // reads it from this property.
      MessageId = messageId;
      // Set through the property so that the display style switches during construction.
      // Constructors without an isMessage parameter never call the setter and keep the display
      // style the base class starts with.
      IsMessage = isMessage;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataProviderException"/> class.
    /// </summary>
    /// <param name="messageId"></param>
    /// <param name="message"></param>
    /// <param name="innerException"></param>
    /// <param name="isMessage"></param>
    public DmsDataProviderException(string messageId, string message, Exception innerException, bool isMessage = false)
       : base(messageId, message, innerException) {
      // The inner exception joins the chain that GetTopDmsDataProviderException searches, so if
      // this exception's ID is empty, an inner DmsDataProviderException with an ID is used
      // instead.
      MessageId = messageId;
      // Set through the property for the same reason as in the constructor above.
      IsMessage = isMessage;
    }
    #endregion
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataProviderException"/> class.
    /// </summary>
    public DmsDataProviderException()
       : base() {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataProviderException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    public DmsDataProviderException(string message)
       : base(message) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataProviderException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    /// <param name="innerException">innerExcptions.</param>
    public DmsDataProviderException(string message, Exception innerException)
       : base(message, innerException) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataProviderException"/> class.
    /// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsDataProviderException(SerializationInfo info, StreamingContext context) : base(info, context) {
      MessageId = info.GetString("DmsMessageId");
      IsMessage = info.GetBoolean("DmsIsMessage");
      _messageParams = (object[])info.GetValue("DmsMessageParams", typeof(object[]));
    }

    /// <summary>
    /// Property selecting is message-box or message-window
    /// </summary>
    public bool IsMessage {
      get { return _isMessage; }
      set {
        _isMessage = value;
        // true shows only the message text, false brings back the full display. The style is set
        // on every assignment, even when the value does not change.
        if (_isMessage) {
          // switch to show ONLY message.Text (no extra exception-dialog elements like exception-type, etc!)
          this.SetExceptionDisplayStyle(ExceptionDisplayStyle.Message);
        }
        else {
          // switch back to "normal display-style"
          this.SetExceptionDisplayStyle(ExceptionDisplayStyle.All);
        }
      }
    }

    /// <summary>
    /// The setter is private, so the ID is fixed by the constructor. The parameterless,
    /// message-only and message-plus-inner constructors leave it null, and such an exception never
    /// supplies a message by itself.
    /// </summary>
    public string MessageId {
      get { return _messageId; }
      private set { _messageId = value; }
    }

    #region Message-Parameter Methods
    /// <summary>
    /// set message-params/params
    /// </summary>
    /// <param name="value"></param>
    public void SetMessageParams(object[] value) {
      // The array reference is stored as given, so later changes the caller makes to that array's
      // elements are seen when GetTopMessage applies the parameters.
      _messageParams = value;
    }

    /// <summary>
    /// get message-params/params
    /// </summary>
    /// <returns></returns>
    public object[] GetMessageParams() {
      // Returns the stored array itself, or null if SetMessageParams was never called.
      return _messageParams;
    }
    #endregion

    #region (Interface-)Helper Methods
    /// <summary>
    /// A null work item gives null. false sits in the same argument position where
    /// GetMessageManager passes its ensureExists flag.
    /// </summary>
    private static IShellWorkItem GetShellWorkItem(WorkItem workItem) {
      return (workItem != null) ? workItem.Services.Get<IShellWorkItem>(false) : null;
    }

    /// <summary>
    /// ensureExists defaults to false and is passed on to Services.Get; the public
    /// GetContainedMessageObject uses the default, while ShowMessage passes true. A null work item
    /// gives null, which both callers treat as no message available.
    /// </summary>
    private static IMessageManager GetMessageManager(WorkItem workItem, bool ensureExists = false) {
      return (workItem != null) ? workItem.Services.Get<IMessageManager>(ensureExists) : null;
    }

    /// <summary>
    /// Lookup order: first the message ID found on the exception chain, then the default ID
    /// DMS99000 fetched with ReturnNull, but only if generateDefaultMessage is set. With no manager
    /// the result is null.
    /// </summary>
    private IMessageObject GetContainedMessageObject(IMessageManager messageManager, bool generateDefaultMessage) {
      IMessageObject messageObject = null;

      if (messageManager != null) {
        // GetTopMessage looks the ID up with MessageNotFoundBehaviour.ReturnNull, so an
        // unregistered ID gives null here and the default message can take its place.
        messageObject = GetTopMessage(messageManager);

        if (messageObject == null && generateDefaultMessage) {
          // get the default DMS exception-message
          messageObject = messageManager.GetMessageObject("DMS99000", MessageNotFoundBehaviour.ReturnNull);
        }
      }

      return messageObject;
    }

    /// <summary>
    /// Checks this exception, then each InnerException in turn, and returns the first
    /// DmsDataProviderException whose MessageId is non-empty. Example: this exception has no ID,
    /// its inner DmsInfrastructureException is passed over, and that one's inner
    /// DmsDataProviderException with an ID is returned. Null means no exception in the chain
    /// carries an ID.
    /// </summary>
    private DmsDataProviderException GetTopDmsDataProviderException() {
      Exception exception = this;

      while (exception != null) {
        // found a DmsDataProviderException with MessageID?
        DmsDataProviderException dmsdpe = exception as DmsDataProviderException;
        // A type match without an ID does not end the walk; deeper exceptions are still searched.
        if (dmsdpe != null && !String.IsNullOrEmpty(dmsdpe.MessageId)) {
          return dmsdpe;
        }

        // next please ...
        exception = exception.InnerException;
      }

      // nothing found
      return null;
    }

    /// <summary>
    /// Turns the chain's message ID into a message object and applies the parameters of the
    /// exception that carries that ID, which need not be this one. Returns null when no exception
    /// in the chain has an ID.
    /// </summary>
    private IMessageObject GetTopMessage(IMessageManager messageManager) {
      // return/show the exception itself - if it has a messageId (otherwise default exception-message-ID!)
      DmsDataProviderException topDPE = GetTopDmsDataProviderException();

      IMessageObject message = null;
      if (topDPE != null && !String.IsNullOrEmpty(topDPE.MessageId)) {
        // get the message out of message-registry
        message = messageManager.GetMessageObject(topDPE.MessageId, MessageNotFoundBehaviour.ReturnNull);

        // register possibility for message-params
        object[] msgParams = topDPE.GetMessageParams();
        // Parameters are applied only for a non-empty array; null or empty leaves the registry
        // text as it is. SetTextParams changes the message object the manager returned.
        if (message != null && msgParams != null && msgParams.Length > 0) {
          message.SetTextParams(msgParams);
        }
      }

      return message;
    }

    /// <summary>
    /// Adds the details on a new line after the existing text; a null message or empty details
    /// change nothing. Example: text "Save failed" with details "disk full" becomes "Save failed",
    /// a newline, then "disk full".
    /// </summary>
    private static void AppendMessageDetails(IMessageObject message, string details) {
      if (message == null) {
        return;
      }

      // deal with details
      if (!String.IsNullOrEmpty(details)) {
        message.Text += System.Environment.NewLine + details;
      }
    }

    /// <summary>
    /// Shows the exception as a dialog owned by the shell when the work item provides one;
    /// otherwise uses the ExceptionInfo.ShowException overload that takes no owner. Any failure
    /// while showing is swallowed, so reporting an error cannot raise a second one.
    /// </summary>
    private static void ShowExceptionDialog(UIWorkItem workItem, string caption, Exception exception) {
      try {
        IShellWorkItem shellWorkItem = GetShellWorkItem(workItem);

        if (shellWorkItem != null && shellWorkItem.Shell != null) {
          // ShowMessage always passes "Exception", so the shell title is used only by callers that
          // pass a null or empty caption.
          if (String.IsNullOrEmpty(caption)) {
            caption = shellWorkItem.Shell.Title;
          }

          ExceptionInfo.ShowException(shellWorkItem.Shell, caption, exception);
        }
        else {
          ExceptionInfo.ShowException(caption, exception);
        }
      }
      catch (Exception) {
        // suppress exceptions while displaying the exception-dialog
      }
    }
    #endregion

    #region "Public" Interface-Helper Methods
    /// <summary>
    /// Returns a MessageObject within the exception with exception-linking via messageId.
    /// </summary>
    /// <param name="workItem">Container.</param>
    /// <param name="generateDefaultMessage">Generate default message if no message is found.</param>
    public IMessageObject GetContainedMessageObject(WorkItem workItem, bool generateDefaultMessage) {
      // Uses the default ensureExists of false, unlike ShowMessage, which passes true.
      IMessageManager messageManager = GetMessageManager(workItem);
      return GetContainedMessageObject(messageManager, generateDefaultMessage);
    }

    /// <summary>
    /// Displays as much information as possible for this exception.
    /// If a valid messageId is registered for an exception using the messageId-Dialog-Mechanism,
    /// then the exception is displayed with the help of message-framework.
    /// If the given workitem has a shellworkitem registered, the message-box/-window is shown
    /// top-level, otherwise MessageBox.Show() will be used.
    /// </summary>
    /// <param name="workItem">Framework workitem.</param>
    /// <param name="showExceptionIfMessageNotFound">Auto exception-display if message-ID specified.</param>
    public void ShowMessage(UIWorkItem workItem, bool showExceptionIfMessageNotFound) {
      // Every exception, including one from the manager's Show, is caught at the end and
      // discarded, so the caller never learns whether anything was shown.
      try {
        // PERFORMANCE: use StringBuilder to deal with series of concatenated-strings!
        StringBuilder message = new StringBuilder();
        IMessageObject messageObject = null;
        // With a null work item the manager is null, no message can be found, and the method falls
        // through to the exception dialog.
        IMessageManager messageManager = GetMessageManager(workItem, true);

        // show only the top-level exception-message (with ID!)
        if (messageManager != null) {
          messageObject = GetTopMessage(messageManager);
        }

        // The default message is used only if the caller did not ask for the exception dialog as
        // the fallback. Example: no ID on the chain with showExceptionIfMessageNotFound true gives
        // the dialog; the same case with false shows the default message with this exception's
        // text added.
        if (messageObject == null && messageManager != null && !showExceptionIfMessageNotFound) {
          // get the default DMS exception-message
          messageObject = messageManager.GetMessageObject("DMS99000", MessageNotFoundBehaviour.ReturnNull);
        }

        if (messageObject != null) {
          // The exception's own Message becomes the detail text. AppendLine adds a trailing
          // newline, so the text shown ends with a line break after the details.
          if (!String.IsNullOrEmpty(Message)) {
            message.AppendLine(Message);
          }

          // This writes into the Text of the object the manager returned, before that object is
          // shown.
          AppendMessageDetails(messageObject, message.ToString());

          // messageManager cannot be null here, because messageObject is only ever set after a
          // manager was found.
          messageManager.Show(workItem, messageObject);
        }
        else {
          // Reached whenever no message object was found, including when the work item or its
          // message manager is missing.
          ShowExceptionDialog(workItem, "Exception", this);
        }
      }
      catch (Exception) {
        // PERFORMANCE: suppress system messages
      }
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;
  using System.Security.Permissions;
  using System.Security;

  /// <summary>
  /// Data access exception that indicates problems with the underlying DataProvider
  /// </summary>
  [Serializable]
  public class DmsDataAccessException : DmsBaseException {
    
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataAccessException"/> class.
    /// </summary>
    public DmsDataAccessException() : base() {}
    
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataAccessException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    public DmsDataAccessException(string message) : base(message) {}
    
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataAccessException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    /// <param name="innerException">innerExcptions.</param>
    public DmsDataAccessException(string message, Exception innerException) : base(message, innerException) {}
    
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsDataAccessException"/> class.
    /// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsDataAccessException(SerializationInfo info, StreamingContext context) : base(info, context) {
      LastError = info.GetInt32("LastError");
      LastErrorText = info.GetString("LastErrorText");
		}
    #endregion

    /// <summary>
    /// last error as integer
    /// </summary>
    public int LastError { get; set; }

    /// <summary>
    /// last error as text
    /// </summary>
    public string LastErrorText { get; set; }

    /// <summary>
    /// <see cref="SecurityPermission"/> for serialization.
    /// </summary>
    /// <param name="info"></param>
    /// <param name="context"></param>
    [SecurityCritical]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) {
      if (info == null) {
        throw new ArgumentNullException("info");
			}
      // DmsBaseException.GetObjectData repeats the null check and then writes the base exception
      // state.
      base.GetObjectData(info, context);
      info.AddValue("LastError", LastError);
      info.AddValue("LastErrorText", LastErrorText);
		}
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using System.Runtime.Serialization;

  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;

  /// <summary>
  /// Helper class for general exception handling (CA1031)
  /// 
  /// It handles re-throwing important system exceptions.
  /// This ensures that the current code position (so far) could still be used for logging!
  /// </summary>
  public static class DmsExceptionHelper {

    /// <summary>
    /// Check for "important" system exceptions.
    /// <remarks>
    /// Important system exceptions: OutOfMemory, SO and AccessViolation
    /// </remarks>
    /// </summary>
    /// <param name="exception">exception to be checked.</param>
    /// <returns>TRUE if exception is an important system exception, false if not.</returns>
    public static bool IsSystemException(this Exception exception) {
      // Starts false, so a null exception and every type not listed below give false.
      bool handleOwned = false;
      if (exception != null) {
        // OutOfMemory
        // StackOverflow & NullReference => still handled internally in CLR!
        // AccessVio => ExecutionEngineException => internal CLR-EE-workings - if THIS has a problem - we can't do much anyway!
        // SEH => ExternalException => basically unknown external code - if we removed this "safety-net" - we can't do much anyway!
        if (exception is OutOfMemoryException || 
            exception is StackOverflowException ||
            exception is AccessViolationException || 
            exception is System.Runtime.InteropServices.SEHException) {
          // The is-checks also match types derived from these four, unlike IsOfType below, which
          // matches only the exact type. DmsProtocol.GetProtocolStoreInformation rethrows when
          // this is true instead of wrapping the exception.
          handleOwned = true;
        }
      }

      return handleOwned;
    }

    /// <summary>
    /// Check for specific exception-type = without inherited types!
    /// </summary>
    /// <typeparam name="TException">Exception-type (MUST Inherit System.Exception!)</typeparam>
    /// <param name="exception">Exception-instance to check.</param>
    /// <returns>TRUE if exception matches given generic-parameter-exception-type, false if not.</returns>
    public static bool IsOfType<TException> (this Exception exception) where TException : Exception {
      bool match = false;
      // Compares the runtime type exactly, so derived types do not match. Example:
      // IsOfType<DmsBaseException> on a DmsBusinessException gives false, and
      // IsOfType<DmsBusinessException> on it gives true; a null exception gives false.
      if (exception != null && typeof (TException) == exception.GetType()) {
        match = true;
      }

      return match;
    }

    /// <summary>
    /// Check for the DMS's own exceptions: <see cref="DmsBaseException"/> and every type derived from it.
    /// </summary>
    /// <param name="exception">Exception-instance to check.</param>
    /// <returns>TRUE if exception is a DMS exception, false if not (also for null).</returns>
    public static bool IsDmsException(this Exception exception) {
      return exception is DmsBaseException;
    }
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;

  /// <summary>
  /// Infrastructural failure exception.
  /// </summary>
  [Serializable]
  public class DmsInfrastructureException : DmsBaseException {
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsInfrastructureException"/> class.
		/// </summary>
		public DmsInfrastructureException() : base() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsInfrastructureException"/> class.
		/// </summary>
		/// <param name="message">message.</param>
		public DmsInfrastructureException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsInfrastructureException"/> class.
		/// </summary>
		/// <param name="message">message.</param>
		/// <param name="innerException">innerExcptions.</param>
		public DmsInfrastructureException(string message, Exception innerException) : base(message, innerException) {
		}

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsInfrastructureException"/> class.
    /// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsInfrastructureException(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;

  /// <summary>
  /// Presentation Failure Exception
  /// </summary>
  [Serializable]
  public class DmsPresentationException : DmsBaseException {
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DmsPresentationException"/> class.
		/// </summary>
		public DmsPresentationException() : base() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsPresentationException"/> class.
		/// </summary>
		/// <param name="message">message.</param>
		public DmsPresentationException(string message) : base(message) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="DmsPresentationException"/> class.
		/// </summary>
		/// <param name="message">message.</param>
		/// <param name="innerException">innerExcptions.</param>
		public DmsPresentationException(string message, Exception innerException) : base(message, innerException) {}

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsPresentationException"/> class.
    /// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsPresentationException(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;

  /// <summary>
  /// Service component failure
  /// </summary>
  [Serializable]
  public class DmsServiceProviderException : DmsBaseException {
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsServiceProviderException"/> class.
    /// </summary>
    public DmsServiceProviderException() : base() { }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsServiceProviderException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    public DmsServiceProviderException(string message) : base(message) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsServiceProviderException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    /// <param name="innerException">innerExcptions.</param>
    public DmsServiceProviderException(string message, Exception innerException) : base(message, innerException) { }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsServiceProviderException" /> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    protected DmsServiceProviderException(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.PeldeRel.Shared.Base.Business.DataTransferObjects;
  using System.Runtime.Serialization;

  /// <summary>
  /// Mask semantic exception.
  /// </summary>
  [Serializable]
  public class DmsMaskSemanticException : DmsBaseException {
    
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="DmsMaskSemanticException"/> class.
    /// </summary>
    public DmsMaskSemanticException() : base() {}

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsMaskSemanticException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    public DmsMaskSemanticException(string message) : base(message) {}

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsMaskSemanticException"/> class.
    /// </summary>
    /// <param name="message">message.</param>
    /// <param name="innerException">innerExcptions.</param>
    public DmsMaskSemanticException(string message, Exception innerException) : base(message, innerException) {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DmsMaskSemanticException"/> class.
    /// </summary>
    /// <param name="info">serialization info.</param>
    /// <param name="context">serialization context.</param>
    protected DmsMaskSemanticException(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;

  /// <summary>
  /// The environment support.
  /// </summary>
  public static class EnvironmentSupport {
    #region fields
    /// <summary>
    /// The _DFL application.
    /// </summary>
    private static Object _dflApplication;
    #endregion

    /// <summary>
    /// Gets or sets the work item.
    /// </summary>
    public static Object WorkItem { get; set; }

    /// <summary>
    /// Gets or sets the DFL application.
    /// </summary>
    public static Object DflApplication {
      get {
        return _dflApplication;
      }
      set {
        // Write-once: the first non-null value stays, and later assignments are ignored without
        // error. Assigning null while the field is unset keeps it unset, so a later non-null value
        // is still accepted. Unlike WorkItem, this value cannot be replaced or cleared here.
        if (_dflApplication == null) {
          _dflApplication = value;
        }
      }
    }
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.Framework.Diagnostics.RealTimeTracing;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;

  /// <summary>
  /// The DMS protocol (helper) class.
  /// Implements the singleton-pattern - MUST use DmsProtocol in DMS-applications!
  /// </summary>
  public static class DmsProtocol {
    // default application-name
    private const string DefaultDmsApplication = "DMS classic";

    // supported protocol-components
    private static IDictionary<Guid, IDmsProtocolComponent> _protocolComponents;

    #region Protocol Management Functions
    /// <summary>
    /// Initialize DMS protocol.
    /// </summary>
    /// <param name="applicationName">Name of application (CIS).</param>
    /// <param name="version">Version ("old").</param>
    /// <param name="componentId">Component-ID (CIS).</param>
    /// <param name="protocolFileName">Protocol file-name.</param>
    public static Guid InitializeProtocol(string applicationName, string version = null, string componentId = null, string protocolFileName = null) {
      // get the protocol-component
      IDmsProtocolComponent protocolComponent;
      // The component is initialized first and only then registered under a new Guid. If its
      // initialization throws, nothing is registered and the exception reaches the caller. If
      // DmsServiceProvider supplies no component, the handle returned is Guid.Empty, which every
      // handle-based method rejects with ArgumentException.
      Guid protocolComponentHandle = CreateProtocolComponent(applicationName, version, componentId, protocolFileName, out protocolComponent);

      // add new component to component-"management"
      if (protocolComponent != null) {
        AddToProtocolComponentManagement(protocolComponentHandle, protocolComponent);
      }

      // Later calls need this handle to reach this component; the handle-less overloads use the
      // dictionary's first entry instead.
      return protocolComponentHandle;
    }

    /// <summary>
    /// Terminates the (single) protocol.
    /// Flushes the component data and closes the protocol.
    /// </summary>
    public static void TerminateProtocol (Guid protocolComponentHandle) {
      // validate parameters
      if (protocolComponentHandle == Guid.Empty) {
        // Handles come from Guid.NewGuid, so Guid.Empty is never treated as a handle.
        throw new ArgumentException("invalid protocol-component-handle", "protocolComponentHandle");
      }

      // check for known protocol-component
      if (ProtocolComponents.ContainsKey(protocolComponentHandle)) {
        // Disposed before removal. An unknown handle is ignored without error, so a second
        // termination with the same handle does nothing.
        ProtocolComponents[protocolComponentHandle].Dispose();
        ProtocolComponents.Remove(protocolComponentHandle);
      }
    }

    /// <summary>
    /// Terminate the (earliest) protocol ...
    /// </summary>
    public static void TerminateProtocol() {
      // With no components nothing happens. Otherwise it takes the first entry in the dictionary's
      // enumeration order, the same entry the handle-less WriteLine and
      // GetProtocolStoreInformation use.
      if (ProtocolComponents.Count > 0) {
        // get 1st protocol-component
        KeyValuePair<Guid, IDmsProtocolComponent> firstComponent = ProtocolComponents.First();

        // dispose if possible
        if (firstComponent.Value != null) {
          // A null value is not disposed, but its entry is still removed below.
          firstComponent.Value.Dispose();
        }

        // remove
        ProtocolComponents.Remove(firstComponent.Key);
      }
    }
    #endregion

    #region Configuration
    /// <summary>
    /// Configure the specified protocol component
    /// </summary>
    /// <param name="protocolComponentHandle">protocol component handle</param>
    /// <param name="listener">protocol listener type</param>
    /// <param name="protocolListener">protocol listener instance</param>
    public static void ConfigureProtocol (Guid protocolComponentHandle, DmsProtocolListener listener, IDmsProtocolListener protocolListener) {
    }
    #endregion

    #region Trace Functions
    // variant: using handle!
    /// <summary>
    /// Writes the specified text to the currently (registered) protocol.
    /// </summary>
    /// <param name="text">Text to write (support for placeholders).</param>
    public static void WriteLine(Guid componentHandle, string text, int precedingNewLines = 0) {
      // Guid.Empty throws; a handle that is well formed but not registered is ignored below, and
      // the text is dropped.
      if (componentHandle == Guid.Empty) {
        throw new ArgumentException("invalid protocol-component-handle", "componentHandle");
      }

      if (ProtocolComponents.ContainsKey(componentHandle)) {
        // Unlike the overload with arguments, this one does no formatting before handing the text
        // on.
        ProtocolComponents[componentHandle].WriteLine(text, precedingNewLines, true);
      }
    }

    /// <summary>
    /// Writes the specified text and arguments to the currently (registered) protocol.
    /// </summary>
    /// <param name="text">Text to write (support for placeholders).</param>
    /// <param name="arguments">Arguments.</param>
    public static void WriteLine(Guid componentHandle, string text, int precedingNewLines, params object[] arguments) {
      // The handle is checked before formatting, so an empty handle throws ArgumentException even
      // when the format string is also bad.
      if (componentHandle == Guid.Empty) {
        throw new ArgumentException("invalid protocol-component-handle", "componentHandle");
      }

      // assemble text
      string formattedText = MakeText(text, arguments);

      // Formatting happens before this lookup, so a bad format string throws FormatException even
      // for an unknown handle whose text would otherwise be dropped.
      if (ProtocolComponents.ContainsKey(componentHandle)) {
        ProtocolComponents[componentHandle].WriteLine(formattedText, precedingNewLines, true);
      }
    }

    #region obsolete trace-functions
    /// <summary>
    /// Writes the specified text to the currently (registered) protocol (component).
    /// </summary>
    /// <param name="text">Text to write (support for placeholders).</param>
    public static void WriteLine(string text, int precedingNewLines = 0) {
      // On first use this creates a default component named DMS classic, so the handle-less
      // overloads work without InitializeProtocol. The handle of that component is returned to no
      // caller, so only the handle-less TerminateProtocol can end it.
      if (ProtocolComponents.Count == 0) {
        // initialize with default
        InitializeProtocol(DefaultDmsApplication);
      }

      // write with default protocol-component
      if (ProtocolComponents.Count > 0) {
        ProtocolComponents.First().Value.WriteLine(text, precedingNewLines, true);
      }
    }

    /// <summary>
    /// Writes the specified text  to the currently (registered) protocol.
    /// </summary>
    /// <param name="text">Text to write (support for placeholders).</param>
    /// <param name="arguments">Arguments.</param>
    public static void WriteLine(string text, int precedingNewLines, params object[] arguments) {
      // assemble text
      string formattedText = MakeText(text, arguments);

      // write with default protocol-component
      WriteLine(formattedText, precedingNewLines);
    }
    #endregion
    #endregion

    #region Helper Functions
    /// <summary>
    /// returns information about protocol-store (if they exist).
    /// if no protocol-store exists, the function returns NULL!
    /// </summary>
    /// <returns>File-Name, File-Path and Protocol-Contents Handle.</returns>
    public static IDmsProtocolStoreInfo GetProtocolStoreInformation() {
      IDmsProtocolStoreInfo protocolStoreInfo;
      // With no registered component First() throws InvalidOperationException, which is wrapped in
      // DmsInfrastructureException below. Unlike the handle-less WriteLine, this overload never
      // creates a default component.
      try {
        // get protocol-data out of first (default) protocol-component
        protocolStoreInfo = ProtocolComponents.First().Value.GetProtocolStoreInformation();
      }
      catch (Exception exp) {
        // handle "system-exceptions/Ex-flow-control exceptions"
        if (DmsExceptionHelper.IsSystemException(exp)) {
          // A bare throw keeps the type and stack of out-of-memory, stack-overflow,
          // access-violation and SEH failures; every other exception is wrapped.
          throw;
        }

        // wrap exception!
        throw new DmsInfrastructureException("error accessing protocol-component", exp);
      }

      return protocolStoreInfo;
    }
   
    /// <summary>
    /// returns information about protocol-store (if they exist) of a specific protocol-component.
    /// if no protocol-store exists, the function returns an empty m_ProtocolStoreInfo!
    /// </summary>
    /// <returns>Protocol-Store-Information.</returns>
    public static IDmsProtocolStoreInfo GetProtocolStoreInformation(Guid componentHandle) {
      if (componentHandle == Guid.Empty) {
        throw new ArgumentException("invalid protocol-component-handle", "componentHandle");
      }

      // An unknown handle raises DmsInfrastructureException inside this try, and the catch wraps
      // it again, so the caller gets a DmsInfrastructureException whose InnerException says the
      // handle does not exist.
      try {
        // get protocol-component
        if (ProtocolComponents.ContainsKey(componentHandle)) {
          // get protocol-store-info
          var protocolStoreInformation = ProtocolComponents[componentHandle].GetProtocolStoreInformation();

          return protocolStoreInformation;
        }
        else {
          throw new DmsInfrastructureException("specified component-handle does NOT exist!");
        }
      }
      catch (Exception exp) {
        // handle "system-exceptions/Ex-flow-control exceptions"
        if (DmsExceptionHelper.IsSystemException(exp)) {
          // The same split as the handle-less overload: listed system failures pass through
          // unchanged, everything else is wrapped.
          throw;
        }

        // wrap exception!
        throw new DmsInfrastructureException("error accessing protocol-component", exp);
      }
    }
    #endregion

    /// <summary>
    /// Gets the protocol components.
    /// </summary>
    /// <value>The protocol components.</value>
    private static IDictionary<Guid, IDmsProtocolComponent> ProtocolComponents {
      get {
        // Creates the registry the first time it is read. Every member goes through this property,
        // so none of them has to check the field for null.
        return LazyInitializer.EnsureInitialized(ref _protocolComponents, () => {
          // create new dictionary
          var comps = new Dictionary<Guid, IDmsProtocolComponent>();

          // assign and return new dictionary
          _protocolComponents = comps;
          return comps;
        });
      }
    }

    #region Helper Methods
    /// <summary>
    /// Returns Guid.Empty and a null out component when DmsServiceProvider has no
    /// IDmsProtocolComponent. Each call asks the service provider again and gets its own handle,
    /// even for an application name that is already registered.
    /// </summary>
    private static Guid CreateProtocolComponent(string applicationName, string version, string componentId, string protocolFileName, out IDmsProtocolComponent protocolComponent) {
      Guid protocolComponentHandle = Guid.Empty;

      protocolComponent = null;

      // get the protocol-component
      var newProtocolComponent  = DmsServiceProvider.GetServiceComponent<IDmsProtocolComponent>();
      if (newProtocolComponent != null) {
        protocolComponent = newProtocolComponent;

        // initialize - even "overlapping", so that "new" application-name appears (with create new file)
        protocolComponent.InitializeProtocol(applicationName, version, componentId, protocolFileName, false, false);

        // The Guid is made only after the component's InitializeProtocol has returned, so a handle
        // never exists for a component whose initialization failed.
        protocolComponentHandle = Guid.NewGuid();
      }

      return protocolComponentHandle;
    }

    private static void AddToProtocolComponentManagement(Guid protocolComponentId, IDmsProtocolComponent protocolComponent) {
      // Dictionary.Add throws ArgumentException for a key that is already present; registration
      // happens once per handle returned by CreateProtocolComponent.
      ProtocolComponents.Add(protocolComponentId, protocolComponent);
    }

    /// <summary>
    /// Formats only when there are arguments and the text is non-empty; otherwise the text comes
    /// back unchanged, including null. Example: "Loaded {0} of {1}" with 3 and 5 gives "Loaded 3 of
    /// 5", while "Rate {0}%" with no arguments stays as written. A placeholder index past the last
    /// argument makes String.Format throw FormatException.
    /// </summary>
    private static string MakeText(string text, params object[] arguments) {
      string formattedText = text;

      if (arguments != null && arguments.Length > 0 && !String.IsNullOrEmpty(text)) {
        formattedText = String.Format(text, arguments);
      }

      return formattedText;
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;
  using Torderel.Framework.Diagnostics.RealTimeTracing;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;

  /// <summary>
  /// The DMS tracer class.
  /// Implements the singleton-pattern and usage of provider should use IDmsTraceService!
  /// </summary>
  public static class DmsTracer {
    // default DMS application-name
    private const string DefaultDmsApplication = "DMS classic";
    // default component-ID
    private const string DefaultComponentId = "K0005199";

    // supported trace-components
    private static IDictionary<Guid, IDmsTraceComponent> _traceComponents;

    // guards creation and registration of trace-components
    private static readonly object _traceComponentsLock = new object();

    #region Trace Management Functions
    /// <summary>
    /// Initialize DMS-trace.
    /// </summary>
    /// <param name="applicationName">Application-name (e.g.: "DMS classic", "DMS Masterdata"(holds N-applications)).</param>
    /// <param name="componentId">component-ID of Framework component (CIS library).</param>
    public static Guid InitializeTrace(string applicationName, string componentId) {
      // validate parameters
      if (String.IsNullOrEmpty(applicationName)) {
        // Both names are required here, unlike in DmsProtocol, and an empty string throws
        // ArgumentNullException just as null does.
        throw new ArgumentNullException("applicationName", "applicationName is <null> or empty!");
      }

      if (String.IsNullOrEmpty(componentId)) {
        throw new ArgumentNullException("componentId", "componentId is <null> or empty!");        
      }

      // get the trace-component
      Guid componentHandle;
      // The plain initializer ignores append and rollover options. If no trace component is
      // available, the handle returned is Guid.Empty, which the trace methods treat as a request
      // for the default component.
      CreateNewTraceComponent(applicationName, componentId, false, null, InitializeTraceComponentDefault, out componentHandle);

      return componentHandle;
    }

    /// <summary>
    /// Initialize a DMS-trace with "rollover-functionality" for application-service/-provider.
    /// </summary>
    /// <param name="applicationName">Application-name (e.g.: "DMS classic", "DMS masterdata"(holds N-applications)).</param>
    /// <param name="componentId">component-ID of Framework component (CIS library).</param>
    /// <param name="append">Append-mode.</param>
    /// <param name="rolloverOptions">Rollover-options.</param>
    public static Guid InitializeTrace(string applicationName, string componentId, bool append, DmsTraceRolloverOptions rolloverOptions) {
      // validate parameters
      if (String.IsNullOrEmpty(applicationName)) {
        // Same validation as the plain overload; the append rules are checked next.
        throw new ArgumentNullException("applicationName", "applicationName is <null> or empty!");
      }

      if (String.IsNullOrEmpty(componentId)) {
        throw new ArgumentNullException("componentId", "componentId is <null> or empty!");
      }

      // check for append-mode
      GuardAppendMode(append, rolloverOptions);

      // get the trace-component
      Guid componentHandle;
      // Names are checked first, then the append rules, then the component is created, so a bad
      // argument never creates or registers a component.
      CreateNewTraceComponent(applicationName, componentId, append, rolloverOptions, InitializeTraceComponentRollover, out componentHandle);

      return componentHandle;
    }

    /// <summary>
    /// Terminates the (single) trace.
    /// Flushes the component data and closes the trace.
    /// </summary>
    public static void TerminateTrace (Guid? traceHandle = null) {
      // Does nothing while no component is registered, even when a handle is given. With
      // components present, an unknown handle throws IndexOutOfRangeException from
      // GetTraceComponent.
      if (TraceComponents.Count > 0) {
        // get the trace-component
        IDmsTraceComponent traceComponent;
        if (traceHandle != null) {
          traceComponent = GetTraceComponent(traceHandle.Value);
        }
        else {
          // Guid.Empty selects the first registered entry; since the count check above passed,
          // this path never creates a default component.
          traceComponent = GetTraceComponent(Guid.Empty);
        }

        // handle trace-component
        if (traceComponent != null) {
          // Disposed before it is removed; the key is then found by comparing registry values with
          // this instance, because the caller may not have given a handle.
          traceComponent.Dispose();

          // remove trace from global management
          Guid componentGuid = TraceComponents.Where(component => component.Value == traceComponent).Select(component => component.Key).SingleOrDefault();
          // Guid.Empty from SingleOrDefault means no entry held this instance, and nothing is
          // removed.
          if (componentGuid != Guid.Empty) {
            TraceComponents.Remove(componentGuid);
          }
        }
      }
    }
    #endregion

    #region Trace Functions

    /// <summary>
    /// Write the specified error text to the trace.
    /// </summary>
    /// <param name="text">Error text to write (support for placeholders).</param>
    /// <param name="tracerHandle">tracer-handle (if needed)</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceError(Guid tracerHandle, string text, params object[] arguments) {
      // get specific trace-component
      var traceComponent = GetTraceComponent(tracerHandle);

      // Null only when the service provider gave no component; the entry is then dropped. Text and
      // arguments go to the component unformatted.
      if (traceComponent != null) {
        traceComponent.Trace(DmsTraceLevel.Error, text, arguments);
      }
    }

    /// <summary>
    /// Write the specified error text to the default-trace-component.
    /// </summary>
    /// <param name="text">Error text to write (support for placeholders).</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceError(string text, params object[] arguments) {
      // Guid.Empty goes to the first registered component. If none exists, a default one named DMS
      // classic is created and registered.
      TraceError(Guid.Empty, text, arguments);
    }

    /// <summary>
    /// Write the specified warning text to the trace.
    /// </summary>
    /// <param name="text">Warning text to write (support for placeholders).</param>
    /// <param name="tracerHandle">tracer-handle (if needed).</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceWarning(Guid tracerHandle, string text, params object[] arguments) {
      // get specific trace-component
      var traceComponent = GetTraceComponent(tracerHandle);

      // An unknown non-empty handle has already thrown IndexOutOfRangeException inside
      // GetTraceComponent before this check.
      if (traceComponent != null) {
        traceComponent.Trace(DmsTraceLevel.Warning, text, arguments);
      }
    }

    /// <summary>
    /// Write the specified text to the default-trace.
    /// </summary>
    /// <param name="text">Text to write (support for placeholders).</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceWarning(string text, params object[] arguments) {
      // Same default routing as TraceError without a handle, including creating the default
      // component.
      TraceWarning(Guid.Empty, text, arguments);
    }

    /// <summary>
    /// Write the specified information text to the trace.
    /// </summary>
    /// <param name="text">Information text to write (support for placeholders).</param>
    /// <param name="tracerHandle">tracer-handle (if needed).</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceInformation(Guid tracerHandle, string text, params object[] arguments) {
      // get specific trace-component
      var traceComponent = GetTraceComponent(tracerHandle);

      // Null only when no component could be created; the text is then dropped without error.
      if (traceComponent != null) {
        traceComponent.Trace(DmsTraceLevel.Information, text, arguments);
      }
    }

    /// <summary>
    /// Write the specified informational text to the default-trace.
    /// </summary>
    /// <param name="text">Informational text to write (support for placeholders).</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceInformation(string text, params object[] arguments) {
      // Goes to the default component, creating it on first use.
      TraceInformation(Guid.Empty, text, arguments);
    }

    /// <summary>
    /// Write the specified verbose text to the trace.
    /// </summary>
    /// <param name="text">Verbose text to write (support for placeholders).</param>
    /// <param name="tracerHandle">tracer-handle (if needed)</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceVerbose(Guid tracerHandle, string text, params object[] arguments) {
      // get specific trace-component
      var traceComponent = GetTraceComponent(tracerHandle);

      // Arguments go to the component as they are; this class does no formatting.
      if (traceComponent != null) {
        traceComponent.Trace(DmsTraceLevel.Verbose, text, arguments);
      }
    }

    /// <summary>
    /// Write the specified verbose text to the default-trace.
    /// </summary>
    /// <param name="text">Verbose text to write (support for placeholders).</param>
    /// <param name="arguments">Optional arguments.</param>
    public static void TraceVerbose(string text, params object[] arguments) {
      // Goes to the default component, creating it on first use.
      TraceVerbose(Guid.Empty, text, arguments);
    }
    #endregion

    #region Helper Functions
    /// <summary>
    /// returns information about trace-store (if they exist) of the default-trace-component.
    /// if no trace-store exists, empty TraceStoreInfo will be returned.
    /// </summary>
    /// <returns>TraceStoreInfo with File-Name, File-Path </returns>
    public static IDmsProtocolStoreInfo GetProtocolStoreInformation() {
      // Uses the default handle, so calling this before any InitializeTrace creates and registers
      // the default trace component.
      return GetProtocolStoreInformation(Guid.Empty);
    }

    /// <summary>
    /// returns information about trace-store (if they exist) of a specific trace-component.
    /// if no trace-store exists, the function returnes an empty TraceStoreInfo!
    /// </summary>
    /// <returns>TraceStoreInfo with File-Name, File-Path </returns>
    public static IDmsProtocolStoreInfo GetProtocolStoreInformation(Guid tracerHandle) {
      // create empty trace-store-info
      IDmsProtocolStoreInfo traceStoreInfo = null;

      // get specific trace-component
      var traceComponent = GetTraceComponent(tracerHandle);

      // get protocol-store-information
      if (traceComponent != null) {
        // Returns null rather than an empty info when no component exists; an unknown non-empty
        // handle has already thrown IndexOutOfRangeException.
        traceStoreInfo = traceComponent.GetProtocolStoreInformation();
      }

      return traceStoreInfo;
    }
    #endregion

    /// <summary>
    /// Gets the trace components.
    /// </summary>
    /// <value>The trace components.</value>
    private static IDictionary<Guid, IDmsTraceComponent> TraceComponents {
      get {
        // Unlike DmsProtocol, the factory only builds the dictionary and leaves storing it in the
        // field to LazyInitializer.
        return LazyInitializer.EnsureInitialized(ref _traceComponents, () => 
          // factory function is executed inline/immediately if nothing exists!
          new Dictionary<Guid, IDmsTraceComponent>()
        );
      }
    }

    #region Helper Methods
    /// <summary>
    /// A non-empty handle must be registered, or IndexOutOfRangeException is thrown. Guid.Empty
    /// picks the first registered component, or creates a default one with DefaultDmsApplication
    /// and DefaultComponentId when the registry is empty.
    /// </summary>
    private static IDmsTraceComponent GetTraceComponent(Guid tracerHandle) {
      IDmsTraceComponent traceComponent;
      if (tracerHandle != Guid.Empty) {
        // get specific trace-component via handle
        if (TraceComponents.ContainsKey(tracerHandle)) {
          traceComponent = TraceComponents[tracerHandle];
        }
        else {
          throw new IndexOutOfRangeException("tracer-handle (GUID) not found!");
        }
      }
      else {
        lock (_traceComponentsLock) {
          // get default-trace-component (if ANY)
          if (TraceComponents.Count > 0) {
            // First() follows the dictionary's enumeration order; with several components the
            // default is simply that first entry.
            traceComponent = TraceComponents.First().Value;
          }
          else {
            // create a default trace-component
            Guid traceComponentHandle;
            // The new handle is not kept; later default calls find this component again as the first
            // entry.
            traceComponent = CreateNewTraceComponent(DefaultDmsApplication, DefaultComponentId, false, null, InitializeTraceComponentDefault, out traceComponentHandle);
          }
        }
      }

      return traceComponent;
    }

    /// <summary>
    /// Runs the given initializer before registering, so a component whose initialization throws is
    /// never added. When DmsServiceProvider returns null, the handle stays Guid.Empty, nothing is
    /// registered, and null is returned.
    /// </summary>
    private static IDmsTraceComponent CreateNewTraceComponent(string applicationName, string componentId, bool append, DmsTraceRolloverOptions rolloverOptions, Action<IDmsTraceComponent, string, string, bool, DmsTraceRolloverOptions> traceComponentInitializer, out Guid traceComponentHandle) {
      // intialize handle
      traceComponentHandle = Guid.Empty;

      // sanity-check trace-component-initializer
      if (traceComponentInitializer == null) {
        throw new ArgumentNullException("traceComponentInitializer", "NO initializer given");
      }

      // get new trace-component
      IDmsTraceComponent traceComponent = DmsServiceProvider.GetServiceComponent<IDmsTraceComponent>();
      if (traceComponent != null) {
        // initialize the specific trace-component
        traceComponentInitializer(traceComponent, applicationName, componentId, append, rolloverOptions);

        // Each component gets a new Guid, so two initializations with the same names get separate
        // handles and separate entries.
        traceComponentHandle = Guid.NewGuid();
        lock (_traceComponentsLock) {
          TraceComponents.Add(traceComponentHandle, traceComponent);
        }
      }

      return traceComponent;
    }

    /// <summary>
    /// Append mode needs options with a base filename; without append, null options are accepted
    /// and passed on unchanged. Example: append true with BaseFilename "" throws ArgumentException,
    /// while append false with null options passes.
    /// </summary>
    private static void GuardAppendMode(bool append, DmsTraceRolloverOptions rolloverOptions) {
      if (append) {
        if (rolloverOptions == null) {
          throw new ArgumentNullException("rolloverOptions", "NO rollover-options given!");
        }

        if (String.IsNullOrEmpty(rolloverOptions.BaseFilename)) {
          throw new ArgumentException("rolloverOptions.BaseFilename MUST be given for append-mode!");
        }
      }
    }

    /// <summary>
    /// Takes append and rolloverOptions only to match the delegate signature
    /// CreateNewTraceComponent expects; both are ignored.
    /// </summary>
    private static void InitializeTraceComponentDefault(IDmsTraceComponent traceComponent, string applicationName, string componentId, bool append, DmsTraceRolloverOptions rolloverOptions) {
      // validate trace-component
      if (traceComponent == null) {
        throw new ArgumentNullException("traceComponent", "NO trace-component given!");
      }

      traceComponent.InitializeTrace(applicationName, componentId);
    }

    private static void InitializeTraceComponentRollover(IDmsTraceComponent traceComponent, string applicationName, string componentId, bool append, DmsTraceRolloverOptions rolloverOptions) {
      // validate trace-component
      if (traceComponent == null) {
        throw new ArgumentNullException("traceComponent", "NO trace-component given!");
      }

      // All four values go to the component; the public overload has already applied
      // GuardAppendMode to them.
      traceComponent.InitializeTrace(applicationName, componentId, append, rolloverOptions);
    }
    #endregion
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;

  /// <summary>
  /// Rollover options for tracing
  /// </summary>
  public sealed class DmsTraceRolloverOptions {
    /// <summary>
    /// trace path
    /// </summary>
    public string TracePath { get; set; }
    
    /// <summary>
    /// base filename
    /// </summary>
    public string BaseFilename { get; set; }

    /// <summary>
    /// trace-file-size-limit (per file)
    /// </summary>
    public int RolloverFileSizeLimit { get; set; }

    /// <summary>
    /// number of rollover-files
    /// </summary>
    public int RolloverFileNumber { get; set; }
  }
}
namespace Torderel.PeldeRel.Shared.Interfaces {
  using System;

  /// <summary>
  /// This class contains all information required for a Dms multi index
  /// </summary>
  public sealed class MultiIndexRequestData {
    /// <summary>
    /// Gets or sets the name of the archive.
    /// </summary>
    /// <value>The name of the archive.</value>
    public string ArchiveName { get; set; }

    /// <summary>
    /// Gets or sets the update mode.
    /// </summary>
    /// <value>The update mode.</value>
    public string UpdateMode { get; set; }

    /// <summary>
    /// Gets or sets the selected documents.
    /// </summary>
    /// <value>The selected documents.</value>
    public string SelectedDocuments { get; set; }

    /// <summary>
    /// Gets or sets the selected documents count.
    /// </summary>
    /// <value>The selected documents count.</value>
    public int SelectedDocumentsCount { get; set; }

    /// <summary>
    /// Gets or sets all documents count.
    /// </summary>
    /// <value>All documents count.</value>
    public int AllDocumentsCount { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [use only selected].
    /// </summary>
    /// <value><c>true</c> if [use only selected]; otherwise, <c>false</c>.</value>
    public bool UseOnlySelected { get; set; }

    /// <summary>
    /// Gets or sets the mask.
    /// </summary>
    /// <value>The mask.</value>
    public object Mask { get; set; }

    /// <summary>
    /// Gets or sets the index mask.
    /// </summary>
    /// <value>The index mask.</value>
    public string IndexMask { get; set; }
  }
}
