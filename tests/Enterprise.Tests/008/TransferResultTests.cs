using System.ComponentModel;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
using Xunit;

namespace Enterprise.Tests.P008
{
    /// <summary>
    /// The rules the transfer stages rest on: how sub-results fold into a stage's result, when a
    /// run may go on, and that a filter reports its changes under the changed property's name.
    /// </summary>
    public class TransferResultTests
    {
        [Fact]
        public void ErrorOutranksWarningAndCancelStopsTheRun()
        {
            var stage = new TransferResult(ResultCode.Success);
            stage.AddSubResult(new TransferResult(ResultCode.Warning));
            Assert.Equal(ResultCode.Warning, stage.ResultCode);
            Assert.True(stage.CheckContinueWorkAllowed());

            stage.AddSubResult(new TransferResult(ResultCode.Error));
            stage.AddSubResult(new TransferResult(ResultCode.Warning));
            Assert.Equal(ResultCode.Error, stage.ResultCode);

            var run = new DataTransferResult { ClientResult = new TransferResult(ResultCode.Canceled) };
            Assert.False(run.CheckContinueWorkAllowed());
        }

        [Fact]
        public void ClientFilterReportsChangesUnderThePropertyNames()
        {
            var filter = new FilterClients();
            var changed = new List<string>();
            filter.PropertyChanged += (sender, e) => changed.Add(e.PropertyName);

            filter.HavingPerformanceLawyer = true;
            filter.ReferencingSelectedCaseFile = true;

            Assert.Equal(new[] { "HavingPerformanceLawyer", "ReferencingSelectedCaseFile" }, changed);
        }
    }
}
