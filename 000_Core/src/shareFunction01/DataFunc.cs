using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace shareFunction01
{
    /// <summary>
    /// The search panel's values: each TextBox whose ID starts with "qry" is kept under its ID
    /// without that prefix, beside the working year under "Year".
    /// </summary>
    public static class DataFunc
    {
        private const string Prefix = "qry";

        public static Dictionary<string, string> GetSearchData(Control pPanel, string pYear)
        {
            var values = new Dictionary<string, string>();
            foreach (var textBox in TextBoxes(pPanel.Controls))
            {
                if (textBox.ID.StartsWith(Prefix))
                    values[textBox.ID.Substring(Prefix.Length)] = textBox.Text.Trim();
            }
            values["Year"] = pYear;
            return values;
        }

        /// <summary>
        /// Puts saved values back into the TextBoxes whose ID, less its first pPrefixLength
        /// characters, names one.
        /// </summary>
        public static void SetSearchValue(Dictionary<string, string> pValues, ControlCollection pControls, int pPrefixLength)
        {
            if (pValues == null)
                return;
            foreach (var textBox in TextBoxes(pControls))
            {
                string value;
                if (textBox.ID.Length > pPrefixLength && pValues.TryGetValue(textBox.ID.Substring(pPrefixLength), out value))
                    textBox.Text = value;
            }
        }

        public static void ClearCtrlsData(ControlCollection pControls)
        {
            foreach (var textBox in TextBoxes(pControls))
                textBox.Text = "";
        }

        private static IEnumerable<TextBox> TextBoxes(ControlCollection pControls)
        {
            foreach (Control control in pControls)
            {
                if (control is TextBox && control.ID != null)
                    yield return (TextBox)control;
                foreach (var textBox in TextBoxes(control.Controls))
                    yield return textBox;
            }
        }
    }
}
