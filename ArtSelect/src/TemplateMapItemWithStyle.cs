/*
 * Adds an optional ItemCustomStyle to a TemplateMapItem and hands it out only through the explicit
 * IItemCustomStyle.GetItemStyle. Callers therefore need an interface reference to get the style.
 */
using ArtControlLibrary;
using ArtDataSet;
using SettingsData;

namespace ArtSelect
{
    public class TemplateMapItemWithStyle : TemplateMapItem, IItemCustomStyle
    {
        private ItemCustomStyle itemStyle;

        public TemplateMapItemWithStyle()
            : base()
        {
            this.itemStyle = null;
        }

        public TemplateMapItemWithStyle(TemplateMapItemWithStyle other)
            : base(other)
        {
            this.itemStyle = other.itemStyle;
        }

        /// <summary>
        /// Implicitly runs the base parameterless constructor.
        /// </summary>
        public TemplateMapItemWithStyle(ItemCustomStyle style)
        {
            this.itemStyle = style;
        }

        public TemplateMapItemWithStyle(TemplateMapItem Template, string Name, string CategorizedName, TemplateCategory Category, ItemCustomStyle style)
            : base(Template, Name, CategorizedName, Category)
        {
            this.itemStyle = style;
        }

        #region IItemCustomStyle Members

        /// <summary>
        /// Returns null for items built by the parameterless constructor.
        /// </summary>
        ItemCustomStyle IItemCustomStyle.GetItemStyle()
        {
            return this.itemStyle;
        }

        #endregion
    }
}
