/*
 * Wraps one late-bound mask (index, query or protocol form) of the archive client as a typed
 * IMask. Fields are read and written by name or id; searches run in the mask or hand back a
 * cursor wrapper. Enum arguments go to the COM side as plain integers.
 */
using System.Diagnostics.CodeAnalysis;

namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	/// <summary>
	/// The class has IDisposable both through IMask and through its base class.
	/// </summary>
	[SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "we require both: IDisposable in typed-interface and on base-class")]
	public class Mask : LateBoundComObject, IMask
	{
		public Mask(object o)
			: base(o)
		{
		}

		/// <summary>
		/// The COM member is "ACL"; binding ignores case either way.
		/// </summary>
		public string Acl => (string)this["ACL"];

		/// <summary>
		/// The COM integer is unboxed as int and then cast to MaskType.
		/// </summary>
		public MaskType Type => (MaskType)(int)this["Type"];

		public string DbName => (string)this["DbName"];

		/// <summary>
		/// Each read makes a new Document wrapper, or null when the mask has no document.
		/// </summary>
		public IDocument Document => Api.Document.CreateObject(this["Document"]);

		public string Name => (string)this["Name"];

		/// <summary>
		/// Each read builds a new collection over the COM Controls property, and
		/// Control.CreateObject wraps each item.
		/// </summary>
		public ISaperionCollection Controls => new SaperionCollection(Property("Controls"), Control.CreateObject);

		public string Selected => (string)this["Selected"];

		public ICursor Cursor => Api.Cursor.CreateObject(this["Cursor"]);

		public void Cancel() { Invoke("Cancel"); }

		public void Enable(int fieldId, bool enabled) { Invoke("Enable", fieldId, enabled); }

		/// <summary>
		/// Each Field overload passes only the arguments it has, so the COM side receives two,
		/// three or four arguments to tell the forms apart.
		/// </summary>
		public string Field(string fieldName) { return (string)Invoke("Field", fieldName); }

		public string Field(string fieldName, int limit) { return (string)Invoke("Field", fieldName, limit); }

		public string Field(string fieldName, int limit, string lookupField) { return (string)Invoke("Field", fieldName, limit, lookupField); }

		public string Field(string fieldName, string lookupField) { return (string)Invoke("Field", fieldName, lookupField); }

		public int FieldId(string fieldName) { return (int)Invoke("FieldId", fieldName); }

		/// <summary>
		/// The FieldLimits value goes to COM as its integer.
		/// </summary>
		public int FieldId(string fieldName, FieldLimits limit) { return (int)Invoke("FieldId", fieldName, (int)limit); }

		/// <summary>
		/// The basket type goes to COM as an integer; user is passed unchanged.
		/// </summary>
		public void Forward(BasketType basket, string user) { Invoke("Forward", (int)basket, user); }

		public void Ignore() { Invoke("Ignore"); }

		public void LoadTemplate(string template) { Invoke("LoadTemplate", template); }

		/// <summary>
		/// The COM names are "OCR", "SearchSQL" and "SearchSQLCursor". Binding ignores case, so the
		/// spelling only matters letter for letter.
		/// </summary>
		public void Ocr() { Invoke("OCR"); }

		public void Ok() { Invoke("Ok"); }

		public void PushButton(int buttonId) { Invoke("PushButton", buttonId); }

		public void Recalc(int fieldId) { Invoke("Recalc", fieldId); }

		public void RefreshList() { Invoke("RefreshList"); }

		public void RefreshList(bool all) { Invoke("RefreshList", all); }

		public void SaveTemplate(string template) { Invoke("SaveTemplate", template); }

		/// <summary>
		/// Every cursor-returning search makes a new Cursor wrapper, or null when COM returns none;
		/// the caller disposes it.
		/// </summary>
		public ICursor SearchCursor() { return Api.Cursor.CreateObject(Invoke("SearchCursor")); }

		/// <summary>
		/// SearchSql runs the query inside the mask and returns nothing; SearchSqlCursor returns
		/// the hits as a cursor.
		/// </summary>
		public void SearchSql(string query, bool useField) { Invoke("SearchSQL", query, useField); }

		public ICursor SearchSqlCursor(string query) { return Api.Cursor.CreateObject(Invoke("SearchSQLCursor", query)); }

		public ICursor SearchSqlCursor(string query, bool useField) { return Api.Cursor.CreateObject(Invoke("SearchSQLCursor", query, useField)); }

		public void SelectTemplate(bool forSave) { Invoke("SelectTemplate", forSave); }

		public void SetField(string fieldName, string content) { Invoke("SetField", fieldName, content); }

		public void SetField(string fieldName, string content, int limit) { Invoke("SetField", fieldName, content, limit); }

		public void SetFocus() { Invoke("SetFocus"); }

		public void SetString(int fieldId, string value) { Invoke("SetString", fieldId, value); }

		public void Search() { Invoke("Search"); }

		public void SaveAsXml() { Invoke("SaveAsXml"); }

		/// <summary>
		/// Null in gives null out; the returned wrapper belongs to the caller.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "created COM-proxy is return-value -> control goes to caller to dispose")]
		public static IMask CreateObject(object o)
		{
			if (o == null)
				return null;
			return new Mask(o);
		}
	}
}
