/*
 * Collects the partial results of the master data transfer steps, one TransferResult per step, and
 * derives an overall result code from them. Every step property creates an empty TransferResult on
 * first read, so GetResultCode and callers can read any step without null checks. Assigning null
 * only resets that step to a fresh result on its next read. ResultCode is recomputed on every
 * read, and CheckContinueWorkAllowed passes that combined code to TransferResult's own check.
 */
namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer {
	using Torderel.Framework.Diagnostics;

	public class DataTransferResult {
		#region Fields

		private TransferResult _transferAllowedResult;
		private TransferResult _guidIdAssignment;
		private TransferResult _companyAndStructuresResult;
		private TransferResult _clientResult;
		private TransferResult _pfbResult;
		private TransferResult _orderResult;
		private TransferResult _caseFileResult;

		#endregion

		#region Properties

		/// <summary>
		             /// Getter und setter for TransferAllowedResult
		             /// </summary>
		public TransferResult TransferAllowedResult {
			// Lazy creation means the getter mutates the object; a step that was never touched
			// still takes part in the combined code with whatever a new TransferResult reports.
			get { return _transferAllowedResult ?? (_transferAllowedResult = new TransferResult()); }
			set { _transferAllowedResult = value; }
		}

		/// <summary>
		             /// Getter und setter for GuidIdAssignmentResult
		             /// </summary>
		public TransferResult GuidIdAssignmentResult
		{
			get { return _guidIdAssignment ?? (_guidIdAssignment = new TransferResult()); }
			set { _guidIdAssignment = value; }
		}

		/// <summary>
		             /// Getter und setter for CompanyAndStructuresResult
		             /// </summary>
		public TransferResult CompanyAndStructuresResult
		{
			get { return _companyAndStructuresResult ?? (_companyAndStructuresResult = new TransferResult()); }
			set { _companyAndStructuresResult = value; }
		}

		/// <summary>
		             /// Getter und setter for ClientResult
		             /// </summary>
		public TransferResult ClientResult
		{
			get { return _clientResult ?? (_clientResult = new TransferResult()); }
			set { _clientResult = value; }
		}

		/// <summary>
		             /// Getter und setter for PfbResult
		             /// </summary>
		public TransferResult PfbResult
		{
			get { return _pfbResult ?? (_pfbResult = new TransferResult()); }
			set { _pfbResult = value; }
		}

		/// <summary>
		             /// Getter und setter for OrderResult
		             /// </summary>
		public TransferResult OrderResult
		{
			get { return _orderResult ?? (_orderResult = new TransferResult()); }
			set { _orderResult = value; }
		}

		/// <summary>
		             /// Getter und setter for CaseFileResult
		             /// </summary>
		public TransferResult CaseFileResult
		{
			get { return _caseFileResult ?? (_caseFileResult = new TransferResult()); }
			set { _caseFileResult = value; }
		}

		/// <summary>
		/// returns the resultcode from all transferresult
		/// </summary>
		public ResultCode ResultCode {
			// Not cached, so a step result changed after one read is reflected on the next read.
			get { return GetResultCode(); }
		}

		/// <summary>
		/// returns the path of the file where the DataTransferResult was written
		/// </summary>
		public string ReportPath { get; set; }

		/// <summary>
		/// Checkout if it is allowed to continue the work. For the combined transfer that is only true if all results are IsAllowedResultCode
		/// </summary>
		/// <returns>true if it is allowed to continue the work, false if it isn't</returns>
		public bool CheckContinueWorkAllowed() {
			return TransferResult.CheckContinueWorkAllowed(this.ResultCode);
		}

		#endregion

		/// <summary>
		/// Gets the overall result. Always returns the lowest/worst result.
		/// </summary>
		/// <returns></returns>
		private ResultCode GetResultCode() {

			// Starts from the transfer-allowed step and folds each further step into the running
			// code through TransferResult.GetResult, in the fixed order below. A step added to
			// this class needs a matching line here, or it is left out of the combined code.
			ResultCode minResultCode = TransferAllowedResult.ResultCode;
			minResultCode = TransferResult.GetResult(GuidIdAssignmentResult, minResultCode);
			minResultCode = TransferResult.GetResult(CompanyAndStructuresResult, minResultCode);
			minResultCode = TransferResult.GetResult(ClientResult, minResultCode);
			minResultCode = TransferResult.GetResult(PfbResult, minResultCode);
			minResultCode = TransferResult.GetResult(OrderResult, minResultCode);
			minResultCode = TransferResult.GetResult(CaseFileResult, minResultCode);

			return minResultCode;
		}
	}
}
