/*
 * Writes the protocol file of a transfer and records results.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer
{
    using System;
    using System.Collections.Generic;
    using Torderel.Framework.Diagnostics.RealTimeTracing;

    /// <summary>
    /// Contract for the transfer protocol file and for recording outcomes in TransferResult
    /// objects. InitProtocol sets it up, and the Header, WriteLine and Protcol/Protokoll methods
    /// write to it. CloseProtocol ends it and can delete it. GetProtocolPath gives its location.
    /// Most writers take an OPCode and a trace category for RealTimeTracing, and texts come either
    /// directly or as resource keys with format parameters.
    /// </summary>
    public interface IProtocolMasterDataTransferManager
    {
        string GetProtocolPath();
        void InitProtocol(bool singleMasterDataTransfer);
        /// <summary>
        /// precedingNewLines defaults to 1 here but to 0 in WriteLine, so by default a header
        /// starts after one line break and a plain line does not.
        /// </summary>
        void HeaderObject(string resourceDataHandlerKey, int precedingNewLines = 1, params object[] parametersForResourceText);
        void HeaderObjectText(string text, int precedingNewLines = 1);
        /// <summary>
        /// Records one item by a success flag and its name, where ProtokollAndSetCounts records a
        /// bulk step as counts, for example 8 successful of 10.
        /// </summary>
        void ProtokollAndSetCountsSingleTransfer(OPCode opCode, string traceCategory, TransferResult transferResult, bool success, string itemName);
        void ProtokollAndSetCounts(OPCode opCode, string traceCategory, TransferResult transferResult, int countSuccessful, int countTotal, string resourceDataHandlerKeyObjectName);
        /// <summary>
        /// Every parameter after transferResult is optional, so a call may pass only plain text,
        /// only a resource key, or only an exception; addTextToResult defaults to false.
        /// </summary>
        void ProtcolAndResultWarning(OPCode opCode, string traceCategory, TransferResult transferResult, string text = null, string stringResource = null, Exception exception = null, bool addTextToResult = false, params object[] parameter);
        void ProtcolAndResultWarningObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text);
        void ProtcolAndResultWarningObjectRead(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text);
        void ProtcolAndResultErrorObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text);
        void ProtcolAndResultError(OPCode opCode, string traceCategory, TransferResult transferResult, Exception exception = null, string stringResource = null, string errorMessage = null, params object[] parameter);
        void Result(OPCode opCode, string traceCategory, TransferResult result);
        void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines = 0);
        void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines, params object[] arguments);
        /// <summary>
        /// deleteProtokoll lets the caller drop the file instead of keeping it.
        /// </summary>
        void CloseProtocol(bool deleteProtokoll);
    }
}
