/*
 * Maps the name of an index mask panel to the keys of the index fields that panel holds, so
 * callers can go from a panel to its fields. It keeps no state, and each call builds a new list.
 * Most panels map to one field. A few map to two, and the multi-indexing panels map to keys under
 * a different prefix.
 */
using System.Collections.Generic;
using Torderel.Framework.Diagnostics;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow
{
	internal class PanelToIndexDataMapper
	{
		/// <summary>
		/// The key must match a case label exactly, including case. Any other key, or null, matches
		/// no label and returns an empty list, never null.
		/// </summary>
		internal static IList<string> GetIndexDataItems(string key)
		{
			using (IMethodTrace methodTrace = Tracer.TraceMethod(Level.Flow, Namespace.TraceCategory, null, key))
			{
				IList<string> returnValue = new List<string>();

				switch (key)
				{
					// The topic rules panel covers two fields, so both keys are returned in this
					// order.
					case "panelTopicRules":
						returnValue.Add("IndexMask.TopicRules");
						returnValue.Add("IndexMask.TopicExtension");
						break;
					case "panelReferenceNumber":
						returnValue.Add("IndexMask.ReferenceNumber");
						break;
					case "panelDateOfInboundCommunication":
						returnValue.Add("IndexMask.DateOfInboundCommunication");
						break;
					case "panelDateOfOutboundCommunication":
						returnValue.Add("IndexMask.DateOfOutboundCommunication");
						break;
					case "panelDocumentDate":
						returnValue.Add("IndexMask.DocumentDate");
						break;
					case "panelReminderDate":
						returnValue.Add("IndexMask.ReminderDate");
						break;
					case "panelDocumentDeleteDate":
						returnValue.Add("IndexMask.DocumentDeleteDate");
						break;
					case "panelArea":
						returnValue.Add("IndexMask.Area");
						break;
					case "panelFolder":
						returnValue.Add("IndexMask.Folder");
						break;
					case "panelRegister":
						returnValue.Add("IndexMask.Register");
						break;
					case "panelTopic":
						returnValue.Add("IndexMask.Topic");
						break;
					case "panelDocumentState":
						returnValue.Add("IndexMask.DocumentState");
						break;
					case "panelPlaceOfFinding":
						returnValue.Add("IndexMask.PlaceOfFinding");
						break;
					// The responsible panel returns both the responsible field and the responsible
					// user field.
					case "panelResponsible":
						returnValue.Add("IndexMask.Responsible");
						returnValue.Add("IndexMask.ResponsibleUser");
						break;
					case "panelNoticeEmployees":
						returnValue.Add("IndexMask.NoticeEmployees");
						returnValue.Add("IndexMask.NoticeUsers");
						break;
					case "panelNote":
						returnValue.Add("IndexMask.Note");
						break;
					case "panelAuthor":
						returnValue.Add("IndexMask.Author");
						break;
					case "panelPriority":
						returnValue.Add("IndexMask.Priority");
						break;
					case "panelClient":
						returnValue.Add("IndexMask.Client");
						break;
					case "panelOccasion":
						returnValue.Add("IndexMask.Occasion");
						break;
					case "panelPerson":
						returnValue.Add("IndexMask.Person");
						break;
					case "panelCourseOfLecture":
						returnValue.Add("IndexMask.CourseOfLecture");
						break;
					// The panel name and the field name differ here: panelTemplate maps to
					// CheckTemplate.
					case "panelTemplate":
						returnValue.Add("IndexMask.CheckTemplate");
						break;
					// These panels belong to the multi-indexing view, so their keys use the
					// MultiIndexingDataView prefix instead of IndexMask.
					case "panelPersons":
						returnValue.Add("MultiIndexingDataView.Persons");
						break;
					case "panelCourseOfLectures":
						returnValue.Add("MultiIndexingDataView.CourseOfLectures");
						break;
					// The options panel stands for both the copy option and the link option.
					case "panelMultiIndexingOptions":
						returnValue.Add("MultiIndexingDataView.CreateCopy");
						returnValue.Add("MultiIndexingDataView.CreateLink");
						break;
				}

				// The list is traced before it is returned, so the trace shows an empty list for
				// unmapped keys.
				Tracer.SetMethodReturnValue(methodTrace, returnValue);

				return returnValue;
			}
		}
	}
}
