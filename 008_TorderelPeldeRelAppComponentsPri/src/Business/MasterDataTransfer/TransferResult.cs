/*
 * Describes the outcome of a transfer step as a result code, a message text, counts and nested
 * sub-results. The effective ResultCode is folded from the stored code and every sub-result
 * through GetResult, where Canceled outranks Error, Error outranks Warning and Warning outranks
 * Success. AddResult merges another result into this one, and CheckContinueWorkAllowed tells
 * callers whether to go on.
 */
using System;
using System.Collections.Generic;
using Torderel.Framework.Messages;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
 public class TransferResult
 {
  // fields

  private IList<TransferResult> _subResult;
  private ResultCode _resultCode;
  private string _text;


  // constructor

  public TransferResult()
  {
   ResultCode = ResultCode.None;
  }

  public TransferResult(ResultCode resultCode)
  {
   ResultCode = resultCode;
  }

  public TransferResult(ResultCode resultCode, int countTotal, int countSuccessful)
  {
   ResultCode = resultCode;
   SetCounts(countTotal, countSuccessful);
  }


  // static functions

  public static ResultCode GetResult(TransferResult transferResult, ResultCode result)
  {
   // The order of checks gives the ranking: a Canceled accumulator or sub-result wins, then Error,
   // then Warning; Success only replaces None or Success, so Warning plus a Success sub-result
   // stays Warning, and a None sub-result changes nothing.
   if (result == ResultCode.Canceled) return result;

   if (transferResult.ResultCode == ResultCode.None) return result;
   if (transferResult.ResultCode == ResultCode.Canceled)
   {
    result = ResultCode.Canceled;
    return result;
   }

   if (result == ResultCode.Error) return result;

   if (transferResult.ResultCode == ResultCode.Error)
   {
    result = ResultCode.Error;
    return result;
   }

   if (transferResult.ResultCode == ResultCode.Warning)
   {
    result = ResultCode.Warning;
    return result;
   }

   if (transferResult.ResultCode == ResultCode.Success)
   {
    if (result == ResultCode.None || result == ResultCode.Success)
     result = ResultCode.Success;
    return result;
   }
   return result;
  }


  public static bool CheckContinueWorkAllowed(ResultCode resultCode)
  {
   if (resultCode == ResultCode.Canceled || resultCode == ResultCode.Error) return false;
   return true;
  }


  // properties

  public ResultCode ResultCode
  {
   // Recomputed on every read and recursive, because each sub-result's ResultCode folds its own
   // sub-results too; the self check keeps an instance from folding itself.
   get
   {
    var result = _resultCode;

    if (SubResultList.Count > 0)
     foreach (var subResult in SubResultList)
      if (subResult != this)
       result = GetResult(subResult, result);

    return result;
   }
   set
   {
    _resultCode = value;
   }
  }

  public string Text
  {
   get
   {
    // An empty string counts as unset, so Warning and other codes re-run the switch on each read,
    // while a Canceled or Error message is stored and kept even if the code changes later.
    if (string.IsNullOrEmpty(_text))
    {
     switch (ResultCode)
     {
      case ResultCode.Canceled:
       _text = "Die Verarbeitung wurde durch den Benutzer abgebrochen.";
       break;

      case ResultCode.Warning:
       _text = string.Empty;
       break;

      case ResultCode.Error:
       _text = "Es ist ein schwerer technischer Fehler aufgetreten.";
       break;

      default:
       _text = string.Empty;
       break;
     }
    }

    return _text;
   }
   set
   {
    _text = value;
   }
  }

  public int? CountSuccessful { get; set; }
  public int? CountTotal { get; set; }

  public IList<TransferResult> SubResultList => _subResult ?? (_subResult = new List<TransferResult>());

  public IMessageObject MessageObject { get; set; }


  // functions

  public void SetCounts(int countTotal, int countSuccessful)
  {
   CountTotal = countTotal;
   CountSuccessful = countSuccessful;

   // Only derives a code when none is set yet: 5 of 5 successful gives Success, 3 of 5 gives
   // Warning, and 0 of 0 gives Success.
   if (ResultCode == ResultCode.None)
   {
    if (countTotal == countSuccessful)
    {
     ResultCode = ResultCode.Success;
    }
    else
    {
     ResultCode = ResultCode.Warning;
    }
   }
  }

  public void AddResult(TransferResult transferResult)
  {
   var result = transferResult.ResultCode;
   // If folding this result's code into the incoming code leaves the incoming code, that code and
   // its text are taken over: this Success with incoming Error gives Error, while this Error with
   // incoming Success keeps Error and its own text.
   var newResult = GetResult(this, result);
   if (result == newResult)
   {
    ResultCode = newResult;
    Text = transferResult.Text;
   }

   if (transferResult.CountTotal != null)
   {
    var currentTotal = (CountTotal != null) ? CountTotal.Value : 0;
    CountTotal = currentTotal + transferResult.CountTotal.Value;
   }

   if (transferResult.CountSuccessful != null)
   {
    var currentTotal = (CountSuccessful != null) ? CountSuccessful.Value : 0;
    CountSuccessful = currentTotal + transferResult.CountSuccessful.Value;
   }

   // Only the incoming result's sub-results are added, not the incoming result itself.
   AddSubResult(transferResult.SubResultList);
  }

  public void AddSubResult(IList<TransferResult> subResultList)
  {
   // This instance's own list would add nothing to itself, so it returns early.
   if (SubResultList == subResultList) return;

   foreach (var transferResult in subResultList)
   {
    AddSubResult(transferResult);
   }
  }

  public void AddSubResult(TransferResult result)
  {
   if (this == result) return;
   if (SubResultList.Contains(result)) return;

   SubResultList.Add(result);
  }

  public bool CheckContinueWorkAllowed()
  {
   return CheckContinueWorkAllowed(ResultCode);
  }

  /// <summary>
  /// Collects the MessageObject of this result and of its direct sub-results only; deeper levels
  /// are not visited.
  /// </summary>
  public void GetMessageCollection(IMessageCollection messageCollection)
  {
   if (messageCollection == null) return;

   if (MessageObject != null) messageCollection.Add(MessageObject);

   foreach (var transferResult in SubResultList)
   {
    if (transferResult.MessageObject != null) messageCollection.Add(transferResult.MessageObject);
   }
  }

  public override string ToString()
  {
   return $"ResultCode: {ResultCode}; Text: {Text}; Totalcount: {CountTotal}; CountSuccessful: {CountSuccessful};";
  }
 }
}
