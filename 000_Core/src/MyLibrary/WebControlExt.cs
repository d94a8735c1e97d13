/*
 * Setters that find no matching control, or find one that isn't a text control, change nothing.
 * GetControlsValue reads a data object's public properties by reflection and fills each one from
 * the control of the same ID.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MyLibrary
{
    /// <summary>
    /// Reaches a container's controls by ID, at any depth.
    /// </summary>
    public static class WebControlExt
    {
        public static void SetControlValue(Control pParent, string pID, string pValue)
        {
            var control = Find(pParent, pID) as ITextControl;
            if (control != null)
                control.Text = pValue;
        }

        public static void SetControlToolTip(this WebControl pControl, string pToolTip)
        {
            pControl.ToolTip = pToolTip;
        }

        public static void SetControlVisible(this Control pParent, string pID, bool pVisible)
        {
            var control = Find(pParent, pID);
            if (control != null)
                control.Visible = pVisible;
        }

        public static void SetControlsEnable(this Control pParent, bool pEnable)
        {
            // Recurses into every child, so text boxes and check boxes nested in panels or
            // templates are switched too.
            foreach (Control control in pParent.Controls)
            {
                if (control is IEditableTextControl || control is ICheckBoxControl)
                    ((WebControl)control).Enabled = pEnable;
                SetControlsEnable(control, pEnable);
            }
        }

        /// <summary>
        /// Copies the text of each control whose ID is a property's name into that property,
        /// converted to its type; empty text gives null where the type allows it.
        /// </summary>
        public static void GetControlsValue(this Control pParent, object pData)
        {
            foreach (var property in pData.GetType().GetProperties())
            {
                var control = Find(pParent, property.Name) as ITextControl;
                if (control == null)
                    continue;
                // The underlying type is set only for nullable properties. For an int? property,
                // blank text gives null and "12" gives 12. For a plain int property, blank text
                // makes Convert.ChangeType throw a FormatException. A string property gets the
                // text as it is.
                var type = Nullable.GetUnderlyingType(property.PropertyType);
                if (type != null && control.Text.Trim() == "")
                    property.SetValue(pData, null);
                else
                    property.SetValue(pData, Convert.ChangeType(control.Text, type ?? property.PropertyType));
            }
        }

        private static Control Find(Control pParent, string pID)
        {
            foreach (Control control in pParent.Controls)
            {
                // Tests the control's own ID before its descendants. The search is therefore
                // depth-first in tree order, and with repeated IDs the earliest control wins.
                var found = control.ID == pID ? control : Find(control, pID);
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
