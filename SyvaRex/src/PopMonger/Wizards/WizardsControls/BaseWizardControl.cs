/*
 * Gives wizard pages a way to show validation errors next to their controls through an error
 * provider, and tells the host through ShowErrorEvent and HideErrorEvent. Subclasses can also
 * raise ControlChange when their inputs change. DataBaseControl builds XML connection descriptions
 * of type "excelserver" for reading either the sheet names of a spreadsheet file or the column
 * names of one sheet. Both builders use the file path as the connection string and return the
 * document as a string.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Rensalio.PopMonger.Actions;
using SyvaRex.Components;

namespace SyvaRex.PopMonger.Wizards.WizardsControls
{
    /// <summary>
    /// Represents the base wizard.
    /// </summary>
    public class BaseWizardControl : UserControl
    {

        #region Values

        /// <summary>
        /// Supplies the text "true" for both the readonly and firstRowHeader elements, so changing
        /// it changes both.
        /// </summary>
        protected const string READONLY = "true";
        #endregion

        #region Base wizard code
        private IContainer components;

        /// <summary>
        /// Its ContainerControl is set to this control in InitializeComponent.
        /// </summary>
        protected ErrorProviderFixed errorProvider;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            errorProvider = new ErrorProviderFixed(components);
            ((ISupportInitialize)(errorProvider)).BeginInit();
            SuspendLayout();
            // 
            // errorProvider
            // 
            errorProvider.ContainerControl = this;
            // 
            // BaseWizardControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Name = "BaseWizardControl";
            ((ISupportInitialize)(errorProvider)).EndInit();
            ResumeLayout(false);

        }

        #endregion
        #endregion

        /// <summary>
        /// Constructor.
        /// </summary>
        public BaseWizardControl()
        {
            InitializeComponent();
        }
        #region Events

        public event EventHandler ShowErrorEvent;

        public event EventHandler HideErrorEvent;

        #endregion

        #region Class management

        /// <summary>
        /// Marks one control with a message and then raises ShowErrorEvent; several controls can
        /// carry errors at once, and ClearError removes them all in one call before raising
        /// HideErrorEvent.
        /// </summary>
        protected void ShowError(Control control, string message)
        {
            errorProvider.SetError(control, message);
            OnShowError();
        }

        public void ClearError()
        {
            errorProvider.Clear();
            OnHideError();
        }
        #endregion

        #region Fire Events

        private void OnShowError()
        {
            // The delegate is copied to a local before the null check, so a handler removed
            // between the check and the call cannot cause a null reference.
            EventHandler handler = ShowErrorEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void OnHideError()
        {
            EventHandler handler = HideErrorEvent;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Event Handlers

        #region Change Event Radio Buttons

        /// <summary>
        /// This is a public delegate field, not an event, so outside code can assign or invoke it
        /// directly; OnControlChange raises it with a new EventArgs.
        /// </summary>
        public EventHandler ControlChange;

        protected void OnControlChange()
        {
            EventHandler handler = ControlChange;
            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }
        #endregion
        #endregion Event Handlers
    }

    /// <summary>
    /// Represents base class for all control of DataBase wizard.
    /// </summary>
    public class DataBaseControl : BaseWizardControl
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public DataBaseControl()
        {
            
        }

        /// <summary>
        /// Creates xml script to load sheets names from stated in path Excel file.
        /// </summary>
        /// <param name="pathToFile">Excel file path.</param>
        /// <returns>Xml script to load.</returns>
        public string CreateXmlToLoadSheets(string pathToFile)
        {
            // The result has a connection root holding a type element "excelserver", then
            // connectionData with connectionString set to the path and readonly set to "true".
            var xmlDoc = new System.Xml.XmlDocument();

            var rootNode = xmlDoc.CreateElement("connection");
            xmlDoc.AppendChild(rootNode);

            var newNode = xmlDoc.CreateElement("type");
            newNode.InnerText = "excelserver";
            rootNode.AppendChild(newNode);

            newNode = xmlDoc.CreateElement("connectionData");
            var tmpNode = xmlDoc.CreateElement("connectionString");
            // InnerText escapes characters such as ampersands or angle brackets, so any path is
            // stored as plain text.
            tmpNode.InnerText = pathToFile;
            newNode.AppendChild(tmpNode);

            tmpNode = xmlDoc.CreateElement("readonly");
            tmpNode.InnerText = READONLY;
            newNode.AppendChild(tmpNode);

            rootNode.AppendChild(newNode);
            // No declaration was added, so the string starts directly with the connection element.
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Creates xml script to load columns names from stated Excel file and worksheet.
        /// </summary>
        /// <param name="pathToFile">Excel file.</param>
        /// <param name="SheetAndRange">Worksheet name in xls file.</param>
        /// <returns>Xml script to load.</returns>
        public string CreateXmlToLoadColumns(string pathToFile, string SheetAndRange)
        {
            // Follows the same layout as CreateXmlToLoadSheets. Here connectionData also carries
            // firstRowHeader, worksheet and range between connectionString and readonly, in that
            // order.
            var xmlDoc = new System.Xml.XmlDocument();

            var rootNode = xmlDoc.CreateElement("connection");
            xmlDoc.AppendChild(rootNode);

            var newNode = xmlDoc.CreateElement("type");            
            newNode.InnerText = "excelserver";
            rootNode.AppendChild(newNode);

            newNode = xmlDoc.CreateElement("connectionData");
            var tmpNode = xmlDoc.CreateElement("connectionString");
            tmpNode.InnerText = pathToFile;
            newNode.AppendChild(tmpNode);

            tmpNode = xmlDoc.CreateElement("firstRowHeader");
            tmpNode.InnerText = READONLY;
            newNode.AppendChild(tmpNode);
            
            tmpNode = xmlDoc.CreateElement("worksheet");
            // SheetAndRange is a single string that UpdateDataBaseAction.GetSheet and GetRange
            // split into separate worksheet and range values.
            tmpNode.InnerText = UpdateDataBaseAction.GetSheet(SheetAndRange);
            newNode.AppendChild(tmpNode);
            
            tmpNode = xmlDoc.CreateElement("range");
            tmpNode.InnerText = UpdateDataBaseAction.GetRange(SheetAndRange);
            newNode.AppendChild(tmpNode);

            tmpNode = xmlDoc.CreateElement("readonly");
            tmpNode.InnerText = READONLY;
            newNode.AppendChild(tmpNode);

            rootNode.AppendChild(newNode);
            return xmlDoc.OuterXml;
        }
    }
}
