using System.Drawing;
using System.Drawing.Design;

using Nevron.Dom;
using Nevron.Utility;

namespace Nevron.UI
{
    /// <summary>
    /// Describes the alignment and visibility of a content.
    /// </summary>
    /// <remarks>
    /// 	<para>Defines the text area of a control.</para>
    /// </remarks>
	public abstract class NContentInfo : NUIAttribute
	{
		#region Constructors

		public NContentInfo()
		{
            m_Align = ContentAlignment.MiddleCenter;
            m_bVisible = true;
        }
		#endregion

        #region Properties

        internal bool m_bVisible;
        internal ContentAlignment m_Align;

        /// <summary>Gets ot sets the alignment of the text within the specified control.</summary>
        public ContentAlignment Align
        {
            get
            {
                return m_Align;
            }
            set
            {
                if(m_Align == value)
                    return;
                // A refused change leaves both the value and the recorded state untouched.
                if(!this.OnPropertyChanging(PropertyNames.PropAlign, value))
                    return;
                
                // The property is recorded before the field changes, presumably so the old value
                // can be captured.
                this.RecordProperty(PropertyNames.PropAlign);
                m_Align = value;
                this.OnPropertyChanged(PropertyNames.PropAlign);
            }
        }

        /// <summary>Gets ot sets if the text of this control is visible.</summary>
        public bool Visible
        {
            get
            {
                return m_bVisible;
            }
            set
            {
                if(m_bVisible == value)
                    return;
                if(!this.OnPropertyChanging(PropertyNames.PropVisible, value))
                    return;
                
                this.RecordProperty(PropertyNames.PropVisible);
                m_bVisible = value;
                this.OnPropertyChanged(PropertyNames.PropVisible);
            }
        }
        #endregion
	}
}
