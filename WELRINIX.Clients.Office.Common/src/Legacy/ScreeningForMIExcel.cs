using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;

namespace WELRINIX.Clients.Office.Common.Legacy
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name = "ScreeningForMIExcelSoap", Namespace = "http://www.LanbeLio.com/MELMEFENDotNet/Screening/ScreeningForMIExcel")]
    public class ScreeningForMIExcel : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        private System.Threading.SendOrPostCallback RunScreenForExcelClientForMIOperationCompleted;

        public ScreeningForMIExcel()
        {
        }
        public ScreeningForMIExcel(string url)
        {
            this.Url = url;
            this.UseDefaultCredentials = true;
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                base.Url = value;
            }
        }

        public event RunScreenForExcelClientForMICompletedEventHandler RunScreenForExcelClientForMICompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.LanbeLio.com/MELMEFENDotNet/Screening/ScreeningForMIExcel/RunScreenForExcel" +
            "ClientForMI", RequestNamespace = "http://www.LanbeLio.com/MELMEFENDotNet/Screening/ScreeningForMIExcel", ResponseNamespace = "http://www.LanbeLio.com/MELMEFENDotNet/Screening/ScreeningForMIExcel", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string[] RunScreenForExcelClientForMI(int screenId, int numOfResults, string macAddress)
        {
            object[] results = this.Invoke("RunScreenForExcelClientForMI", new object[] {
                        screenId,
                        numOfResults,
                        macAddress});
            return ((string[])(results[0]));
        }

        public System.IAsyncResult BeginRunScreenForExcelClientForMI(int screenId, int numOfResults, string macAddress, System.AsyncCallback callback, object asyncState)
        {
            return this.BeginInvoke("RunScreenForExcelClientForMI", new object[] {
                        screenId,
                        numOfResults,
                        macAddress}, callback, asyncState);
        }

        public string[] EndRunScreenForExcelClientForMI(System.IAsyncResult asyncResult)
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }

        public void RunScreenForExcelClientForMIAsync(int screenId, int numOfResults, string macAddress)
        {
            this.RunScreenForExcelClientForMIAsync(screenId, numOfResults, macAddress, null);
        }

        public void RunScreenForExcelClientForMIAsync(int screenId, int numOfResults, string macAddress, object userState)
        {
            if ((this.RunScreenForExcelClientForMIOperationCompleted == null))
            {
                this.RunScreenForExcelClientForMIOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRunScreenForExcelClientForMIOperationCompleted);
            }
            this.InvokeAsync("RunScreenForExcelClientForMI", new object[] {
                        screenId,
                        numOfResults,
                        macAddress}, this.RunScreenForExcelClientForMIOperationCompleted, userState);
        }

        private void OnRunScreenForExcelClientForMIOperationCompleted(object arg)
        {
            if ((this.RunScreenForExcelClientForMICompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RunScreenForExcelClientForMICompleted(this, new RunScreenForExcelClientForMICompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RunScreenForExcelClientForMICompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {

        private object[] results;

        internal RunScreenForExcelClientForMICompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string[] Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string[])(this.results[0]));
            }
        }
    }
}
