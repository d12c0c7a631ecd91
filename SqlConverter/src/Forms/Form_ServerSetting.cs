/*
 * Dialog holding a connection string that starts from a default value; the Apply button copies the
 * text box into ConnectionString.
 */
using System;
using System.Windows.Forms;

namespace SqlConverter.Forms
{
    public partial class Form_ServerSetting : Form
    {
        public Form_ServerSetting()
        {
            InitializeComponent();

            ConnectionString = "Data Source=localhost;User ID=SYVALOR;Password=YOUR_PASSWORD;Initial Catalog=SYVALOR";
        }

        internal string ConnectionString;

        private void ApplyButton_Clicked(object sender, EventArgs e)
        {
            // The button also closes the dialog with OK, so the caller can read the updated value
            // after ShowDialog returns.
            ConnectionString = _tbServerInfomation.Text;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            _tbServerInfomation.Text = "Data Source=localhost;User ID=SYVALOR;Password=YOUR_PASSWORD;Initial Catalog=SYVALOR";

        }
    }
}
