using System;

namespace SettingsData.Engraving
{
    /// <summary>
    /// Represents an change that has been made to a part of the EngravingStrategyMap so that other parts of the software can know about it.
    /// </summary>
    public class EngravingTemplateChangeRequest
    {
        #region Private Members
        /// <summary>
        /// The setters do no validation, so any combination of values can be stored, including a
        /// null name or strategy.
        /// </summary>
        private EngravingTemplateChangeType _type;
        private String _templateName;
        private EngravingStrategy _strategy;
        private object _tool;
        private EngravingStrategyMap _fillsSourceMap;
        #endregion

        #region Public Properties
        /// <summary>
        /// The Tool used to create this Template. 
        /// </summary>
        public object Tool
        {
            get { return _tool; }
            set { _tool = value; }
        }

        /// <summary>
        /// If the Type is IntroduceFillStrategy or AppendFillStrategy, this property holds the Strategy being Introduced or Appended.
        /// </summary>
        public EngravingStrategy Strategy
        {
            get { return _strategy; }
            set { _strategy = value; }
        }
        /// <summary>
        /// The name of the template being affected by the change
        /// </summary>
        public String TemplateName
        {
            get { return _templateName; }
            set { _templateName = value; }
        }
        /// <summary>
        /// The changed EngravingStrategyMap
        /// </summary>
        public EngravingStrategyMap FillsSourceMap
        {
            get { return _fillsSourceMap; }
            set { _fillsSourceMap = value; }
        }
        /// <summary>
        /// The type of change that occurred
        /// </summary>
        public EngravingTemplateChangeType Type
        {
            get { return _type; }
            set { _type = value; }
        }
        #endregion

        /// <summary>
        /// Perform the necessary action to commit the decided upon change to the EngravingStrategy.
        /// </summary>
        public void EnactChange()
        {
            // The request is handed back to the map that applies it, so FillsSourceMap must be set
            // first or this throws a NullReferenceException. Type, TemplateName and Strategy
            // should also be set beforehand, since the map reads them from this object.
            FillsSourceMap.EnactChange(this);
        }
    }
}
