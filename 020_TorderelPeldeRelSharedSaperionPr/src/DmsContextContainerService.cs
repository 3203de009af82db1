/*
 * Reads and removes the serialized context object that a mask's document keeps in its
 * DvApplicationContext property. Each public method rejects a null argument and converts the
 * incoming object to IMask through the inherited ToNative, with LowLevel.Api.Mask as the target
 * type. It then hands the mask to a private worker that opens the mask's document, uses it and
 * disposes it. Reading deserializes the property text with the IContextContainerSerializer
 * obtained from DmsServiceProvider and returns null when the property is empty; deleting only
 * removes the property. Reading reports failures by throwing, while deleting logs them and
 * returns.
 */
namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
  using System;

  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

  /// <summary>The Saperion DMS context-container service.</summary>
  [DmsService(typeof(IDmsContextContainerService))]
  public sealed class DmsContextContainerService : MaskBaseService, IDmsContextContainerService
  {
    /// <summary>Gets the context-container based on the mask.</summary>
    /// <param name="saperionMask">The native mask.</param>
    /// <returns>The mask.</returns>
    public IContextContainer GetContextContainerBasedOnMask(object saperionMask)
    {
      if (saperionMask == null)
      {
        throw new ArgumentNullException("saperionMask", "NO mask given!");
      }

      IContextContainer result;
      using (var s = DmsRecorder.RecordScope(Reasons.Information, OpCodes.ContextContainerServiceModule.GetContextContainerBasedOnMask))
      {
        // A null result from the conversion is treated as not being a mask and ends in a
        // DmsPresentationException.
        var mask = this.ToNative<IMask>(typeof(LowLevel.Api.Mask), saperionMask);
        if (mask != null)
        {
            result = this.GetContextContainer(mask);
        }
        else
        {
          DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainerBasedOnMask, "NOT an IMask");
          throw new DmsPresentationException("NOT an IMask");
        }

        // The scope records only whether a container was found, not its content.
        s.SetScopeReturnValue(result == null ? "<null>" : "OK");
      }

      return result;
    }

    /// <summary>Deletes the context-container based on the mask.</summary>
    /// <param name="saperionMask">The native mask.</param>
    public void DeleteContextContainerBasedOnMask(object saperionMask)
    {
      if (saperionMask == null)
      {
        throw new ArgumentNullException("saperionMask", "NO mask given!");
      }

      // Unlike the read path, a value that does not convert to IMask is only logged, and the call
      // returns without an exception.
      var mask = this.ToNative<IMask>(typeof(LowLevel.Api.Mask), saperionMask);
      if (mask != null)
      {
          this.DeleteContextContainer(mask);
      }
      else
      {
        DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.DeleteContextContainerBasedOnMask, "NOT an IMask");
      }
    }

    /// <summary>Gets the context-container.</summary>
    /// <param name="nativeMask">The native mask.</param>
    /// <returns>The context-container.</returns>
    private IContextContainer GetContextContainer(IMask nativeMask)
    {
      IContextContainer container = null;
      if (nativeMask == null)
      {
        throw new ArgumentNullException("nativeMask", "NO native-mask given");
      }

      using (var s = DmsRecorder.RecordScope(Reasons.Information, OpCodes.ContextContainerServiceModule.GetContextContainer))
      {
          // The document is disposed when this block ends, so the container must be fully built
          // from the property text before the block is left.
          using (var document = nativeMask.Document)
          {
              if (document != null)
              {
                  try
                  {
                      // An empty or missing property value means that no container was stored, and
                      // null is returned without an error.
                      string serializedContext = document.GetProperty("DvApplicationContext");
                      if (!string.IsNullOrEmpty(serializedContext))
                      {
                          s.RecordInformation(serializedContext);

                          var deserializer = DmsServiceProvider.GetService<IContextContainerSerializer>();
                          if (deserializer != null)
                          {
                              container = deserializer.Deserialize<IContextContainer>(serializedContext);
                          }
                          else
                          {
                              DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainer, "context-container-serializer-service is <null>");
                              // This exception is thrown inside the try, so it also passes through
                              // the catch below before it reaches the caller.
                              throw new DmsPresentationException("context-container-serializer-service is <null>");
                          }
                      }
                      else
                      {
                          s.RecordInformation("NO context-container set!");
                      }
                  }
                  catch (Exception ex)
                  {
                      DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainer, ex);
                      // Exceptions that DmsExceptionHelper classifies as system exceptions are
                      // rethrown unchanged. Any other failure, deserialization errors included, is
                      // wrapped in a DmsPresentationException that keeps the original as its inner
                      // exception.
                      if (DmsExceptionHelper.IsSystemException(ex))
                      {
                          throw;
                      }

                      throw new DmsPresentationException("Error getting context-container", ex);
                  }
              }
              else
              {
                  DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.GetContextContainer, "NO mask-document!");
                  // This throw sits outside the try, so a missing document surfaces directly as a
                  // DmsPresentationException and is not wrapped.
                  throw new DmsPresentationException("NO mask-document!");
              }
          }

          s.SetScopeReturnValue(container == null ? "<null>" : "OK");
      }

      return container;
    }

    /// <summary>Deletes the context-container.</summary>
    /// <param name="nativeMask">The native mask.</param>
    private void DeleteContextContainer(IMask nativeMask)
    {
      if (nativeMask == null)
      {
        throw new ArgumentNullException("nativeMask", "NO native-mask given");
      }

      using (var document = nativeMask.Document)
      {
        if (document != null)
        {
          try
          {
            // Removal failures are logged in the catch below and are not rethrown.
            document.RemoveProperty("DvApplicationContext");
          }
          catch (Exception ex)
          {
            DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.DeleteContextContainer, ex);
          }
        }
        else
        {
          DmsRecorder.RecordError(OpCodes.ContextContainerServiceModule.DeleteContextContainer, "NO mask-document!");
        }
      }
    }
  }
}
