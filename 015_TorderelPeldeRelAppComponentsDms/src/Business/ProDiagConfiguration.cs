/*
 * Serializable configuration holding component lists, default trace settings and one validation
 * rule per setting. The settings screen looks up rules in OiSettingsValidation by Name and uses
 * the first match, so a setting that has no rule here is reported instead of shown.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.XmlSerializer;

namespace Torderel.PeldeRel.AppComponents.DmsBase.Diagnostics.Business
{
    [Serializable]
    public class ProDiagConfiguration
    {
        #region Member

        /// <summary>
        /// The backing lists start empty, so a new instance can be enumerated at once.
        /// </summary>
        private List<string> _components = new List<string>();
        private List<string> _firstChanceExceptionsComponents = new List<string>();
        private List<OiSettingsValidationItem> _oiSettingsValidation = new List<OiSettingsValidationItem>();

        #endregion

        #region Properties
        
        public List<string> Components
        {
            get { return _components; }
            set { _components = value; }
        }

        public List<string> FirstChanceExceptionsComponents
        {
            get { return _firstChanceExceptionsComponents; }
            set { _firstChanceExceptionsComponents = value; }
        }

        public bool DefaultExceptionTraceEnabled { get; set; }

        public string DefaultTraceLevel { get; set; }

        public bool DefaultTraceEnabled { get; set; }

        public List<OiSettingsValidationItem> OiSettingsValidation
        {
            get { return _oiSettingsValidation; }
            set { _oiSettingsValidation = value; }
        }

        #endregion
    }
}
