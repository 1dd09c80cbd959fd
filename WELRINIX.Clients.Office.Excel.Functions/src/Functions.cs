// The worksheet functions' automation add-in that Excel loads by its ProgId (OPEN key /A
// "WELRINIX.Clients.Office.Excel.Functions"; native in the product, absent from the tree), written in
// C# from the Excel add-in's interfaces and their callers, for the part the refresh jobs reach: the
// functions of the catalogue (IExcelModel.FunctionModel) answer by name, as Excel calls them through
// IDispatch; it sinks the model's TriggerFunctionRefresh and SubmitExecutableRequests, sends the
// queued requests through FunctionChannel.SubmitRequests and renders the results into the cells (their
// errors to the function model's error handler).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Extensibility;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using WELRINIX.Clients.Office.Excel.Models;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions;
using WELRINIX.Clients.Office.Excel.Models.ProductQuery.Functions.Descriptors;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace WELRINIX.Clients.Office.Excel.Functions
{
    [ComVisible(true)]
    [Guid("E130D62E-3E3A-4019-8042-212A9F331291")]
    [ProgId("WELRINIX.Clients.Office.Excel.Functions")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Functions : IDTExtensibility2, IReflect
    {
        private const string ExcelAddInProgId = "WELRINIX.Clients.Office.Excel.ExcelAddIn";

        /// <summary>What a cell shows until its request is answered.</summary>
        internal const string PendingValue = "#PEND";

        private readonly Dictionary<string, FunctionRequest> queued = new Dictionary<string, FunctionRequest>();
        private readonly Dictionary<string, FunctionRequest> results = new Dictionary<string, FunctionRequest>();
        private Application excel;
        private ExcelModel model;
        private bool processing;
        private bool scanning;

        /// <summary>Excel's application; the add-in hands itself out as its add-in object, where the Excel add-in looks for it.</summary>
        public void OnConnection(object Application, ext_ConnectMode ConnectMode, object AddInInst, ref Array custom)
        {
            this.excel = (Application)Application;
            ((COMAddIn)AddInInst).Object = this;
        }

        public void OnDisconnection(ext_DisconnectMode RemoveMode, ref Array custom)
        {
            if (this.model != null)
            {
                this.model.TriggerFunctionRefresh -= this.OnTriggerFunctionRefresh;
                this.model.SubmitExecutableRequests -= this.OnSubmitExecutableRequests;
            }
            this.model = null;
            this.excel = null;
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }

        /// <summary>The Excel add-in's model, as its COM add-in object hands it out; its events are sunk on first use.</summary>
        private ExcelModel Model
        {
            get
            {
                if (this.model == null)
                {
                    object index = ExcelAddInProgId;
                    this.model = this.excel.COMAddIns.Item(ref index).Object as ExcelModel;
                    if (this.model != null)
                    {
                        this.model.TriggerFunctionRefresh += this.OnTriggerFunctionRefresh;
                        this.model.SubmitExecutableRequests += this.OnSubmitExecutableRequests;
                    }
                }
                return this.model;
            }
        }

        /// <summary>
        /// A worksheet function called from a cell (Excel's Caller): the cell's last result when its request is
        /// unchanged; otherwise the request is queued and, outside a refresh, submitted at once.
        /// </summary>
        private object Call(string name, object[] arguments)
        {
            ExcelModel excelModel = this.Model;
            FunctionDescriptor descriptor = excelModel == null ? null : excelModel.FunctionModel.Descriptors.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));
            if (descriptor == null)
            {
                throw new MissingMethodException(this.GetType().FullName, name);
            }

            Range site = (Range)this.excel.Caller;
            var request = new FunctionRequest(site, new object[] { descriptor.DispId }.Concat(arguments).ToArray()) { Name = descriptor.Name };
            FunctionRequest answered;
            if (!this.scanning && this.results.TryGetValue(request.SiteKey, out answered) && answered.Matches(request))
            {
                return answered.Result;
            }

            this.queued[request.SiteKey] = request;
            if (!this.processing)
            {
                // a calculation: data is fetched only where the user allows data requests
                this.Submit(new object[] { false, false, null, false });
            }
            return this.results.TryGetValue(request.SiteKey, out answered) && answered.Matches(request) ? answered.Result : PendingValue;
        }

        /// <summary>A refresh of the selection, the active sheet or the workbook: its functions are called again and all their requests sent.</summary>
        private object OnTriggerFunctionRefresh(bool bRestrictedScope, OfficeScope scope, bool bIsCommitted)
        {
            this.processing = this.scanning = true;
            try
            {
                foreach (Range range in this.ScopeRanges(bRestrictedScope ? scope : OfficeScope.All))
                {
                    range.Calculate();
                }
            }
            finally
            {
                this.processing = this.scanning = false;
            }
            this.Submit(new object[] { true, false, null, bIsCommitted });
            return null;
        }

        private IEnumerable<Range> ScopeRanges(OfficeScope scope)
        {
            if (scope == OfficeScope.Selection)
            {
                yield return (Range)this.excel.Selection;
            }
            else if (scope == OfficeScope.All)
            {
                foreach (Worksheet sheet in this.excel.ActiveWorkbook.Worksheets)
                {
                    yield return sheet.UsedRange;
                }
            }
            else
            {
                yield return ((Worksheet)this.excel.ActiveSheet).UsedRange;
            }
        }

        /// <summary>
        /// Asks the model to submit the queued requests (it gets the access token they need first). Excel's main
        /// thread pumps its messages while the model waits; the waits' continuations come back to this thread
        /// through its Windows Forms context, as the model hands them to its main thread.
        /// </summary>
        private void Submit(object varContext)
        {
            if (this.queued.Count == 0)
            {
                return;
            }
            this.processing = true;
            try
            {
                if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
                {
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                }
                var submit = new Task(() => this.Model.TriggerSubmitExecutableRequests(varContext));
                submit.RunSynchronously(TaskScheduler.FromCurrentSynchronizationContext());
                submit.Wait();
            }
            finally
            {
                this.processing = false;
            }
        }

        /// <summary>The model's go-ahead: the queued requests go through a channel of the function model; without a token none is executed.</summary>
        private void OnSubmitExecutableRequests(bool bExecuteRequests, object varContext)
        {
            var batch = new FunctionRequestCollection(this, this.queued.Values.ToList()) { ErrorHandler = this.Model.FunctionModel.ErrorHandler };
            this.queued.Clear();
            object[] context = (object[])((object[])varContext).Clone();
            context[0] = bExecuteRequests && (bool)context[0];
            IFunctionChannel channel = this.Model.FunctionModel.CreateChannel();
            try
            {
                object[] requests = batch.Requests.Select(r => (object)r.Request).ToArray();
                channel.SubmitRequests(requests, requests.Length, new string[0], 0, context, batch);
            }
            finally
            {
                channel.Dispose();
            }
        }

        /// <summary>A rendered result: kept for the cell, which is calculated again to show it.</summary>
        internal void Answer(FunctionRequest request, object result)
        {
            request.Result = result;
            this.results[request.SiteKey] = request;
        }

        internal bool TryGetResult(object[] request, Range site, out object result)
        {
            FunctionRequest answered;
            bool found = this.results.TryGetValue(new FunctionRequest(site, request).SiteKey, out answered) && answered.Request.SequenceEqual(request);
            result = found ? answered.Result : null;
            return found;
        }

        // IReflect: Excel reaches the functions by name (IDispatch); the catalogue decides which exist.

        object IReflect.InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object target, object[] args, ParameterModifier[] modifiers, CultureInfo culture, string[] namedParameters)
        {
            return this.Call(name, args ?? new object[0]);
        }

        Type IReflect.UnderlyingSystemType { get { return this.GetType(); } }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr, Binder binder, Type[] types, ParameterModifier[] modifiers) { return null; }

        MethodInfo IReflect.GetMethod(string name, BindingFlags bindingAttr) { return null; }

        MethodInfo[] IReflect.GetMethods(BindingFlags bindingAttr) { return new MethodInfo[0]; }

        FieldInfo IReflect.GetField(string name, BindingFlags bindingAttr) { return null; }

        FieldInfo[] IReflect.GetFields(BindingFlags bindingAttr) { return new FieldInfo[0]; }

        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr) { return null; }

        PropertyInfo IReflect.GetProperty(string name, BindingFlags bindingAttr, Binder binder, Type returnType, Type[] types, ParameterModifier[] modifiers) { return null; }

        PropertyInfo[] IReflect.GetProperties(BindingFlags bindingAttr) { return new PropertyInfo[0]; }

        MemberInfo[] IReflect.GetMember(string name, BindingFlags bindingAttr) { return new MemberInfo[0]; }

        MemberInfo[] IReflect.GetMembers(BindingFlags bindingAttr) { return new MemberInfo[0]; }
    }
}
