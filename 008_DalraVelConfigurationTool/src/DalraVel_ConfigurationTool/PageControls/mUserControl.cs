using System;
using System.Windows.Forms;

namespace DalraVel_ConfigurationTool.PageControls
{
    public class mUserControl : UserControl
    {
        /// <summary>
        /// ID of the control
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Notify holder of this control that was changed
        /// </summary>
        public virtual bool Changed
        {
            get;
            set;
        }

        /// <summary>
        /// Notify the target that this control was changed
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Execute action event for ValueChanged event
        /// </summary>
        protected virtual void OnChanged()
        {
            EventHandler handler = ValueChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public virtual void ResetValue()
        {
            
        }
       
    }
}
