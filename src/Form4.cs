using System;
using System.Reflection;
using System.Windows.Forms;

namespace ELVELIA
{
    /// <summary>
    /// Version info (About menu): the program's name and version; OK closes.
    /// </summary>
    public partial class Form4 : Form
    {
        public Form4()
        {
            InitializeComponent();
            AssemblyName name = typeof(Form4).Assembly.GetName();
            labelVersion.Text = name.Name + " " + name.Version;
        }
    }
}
