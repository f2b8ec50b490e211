/*
 * Backs a dialog for sending a complaint or suggestion. The view binds SubmitContent,
 * ContactInformation and OrderId, whose setters raise change notices, and invokes the three
 * commands. Submit runs its checks in a fixed order and stops at the first failure with an error
 * box. Once all pass, it posts the fields as JSON to the server's saveComplaints endpoint on a
 * background task and closes the dialog without waiting for the reply. Closing goes through
 * CloseAction, which the host must assign, or closing does nothing; Result is never assigned by
 * this class.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using HandyControl.Controls;
using HandyControl.Tools.Extension;
using Netpower.AppBase;
using Netpower.AppBase.Data;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace TextVoiceConvert.ViewModel
{
    class ComplaintViewModel : ViewModelBase,IDialogResultable<bool>
    {
        public bool Result { get; set; }
        public Action CloseAction { get; set; }

        private string _submitContent;

        public string SubmitContent { get {
                return _submitContent;
            }
            set { _submitContent = value; RaisePropertyChanged("SubmitContent"); } }
        private string _contactInformation;

        public string ContactInformation
        {
            get { return _contactInformation; }
            set { _contactInformation = value; RaisePropertyChanged("ContactInformation"); }
        }
        private string _orderId;

        public string OrderId
        {
            get { return _orderId; }
            set { _orderId = value; RaisePropertyChanged("OrderId"); }
        }


        public RelayCommand SubmitCommand { get; set; }
        public RelayCommand CloseCommand { get; set; }
        public RelayCommand CustomerServiceCommand { get; set; }
        public bool IsShowWxServer { get; set; }
        public ComplaintViewModel() {
            SubmitCommand = new RelayCommand(Submit, false);
            CloseCommand = new RelayCommand(Close, false);
            CustomerServiceCommand = new RelayCommand(CustomerService, false);
        }
        /// <summary>
        /// 正则表达验证手机号
        /// </summary>
        public bool IsPhoneNumber(string phoneNumber)
        {
            // Accepts exactly 11 digits: a leading 1, then a second digit from 3 to 9, then nine
            // more. For example, 13812345678 passes, while 12812345678 and the 10-digit 1381234567
            // fail. Regex.IsMatch throws on null, so callers must rule null out first, as Submit
            // does.
            if (Regex.IsMatch(phoneNumber, @"^1[3456789]\d{9}$"))
                return true;
            else
                return false;
        }
        private void Submit()
        {
            // The first failing check shows its box and ends Submit. So when both content and
            // contact are empty, the user sees this combined message, not the order-number one.
            if (string.IsNullOrWhiteSpace(SubmitContent) && string.IsNullOrWhiteSpace(ContactInformation))
            {
                HandyControl.Controls.MessageBox.Error("请输入联系方式或投诉/建议内容");
                return;
            }
            if (string.IsNullOrWhiteSpace(OrderId))
            {
                HandyControl.Controls.MessageBox.Error("请输入订单编号");
                return;
            }
            if (string.IsNullOrWhiteSpace(ContactInformation))
            {
                HandyControl.Controls.MessageBox.Error("请输入联系方式");
                return;
            }
            // Contact must match IsPhoneNumber's 11-digit pattern, so any other form, such as an
            // e-mail address, stops here.
            if (!IsPhoneNumber(ContactInformation))
            {
                HandyControl.Controls.MessageBox.Error("请输入正确的联系方式");
                return;
            }
            // The post runs on a worker thread, and Close() below runs at once without waiting for
            // the reply. The reply's box is shown back on the UI thread, since WPF windows need it.
            SynchronizationContext uiContext = SynchronizationContext.Current;
            Task.Run(async () => {
                try {
                    // The anonymous object's property names become the JSON keys. Reading userId
                    // goes through the signed-in account, so a missing user throws inside the try
                    // and ends as a failure box.
                    var taskData = new { app = "幂果文字转语音", appId = "YOUR_APP_ID", deviceType = "windows", content = SubmitContent, userId = AppManager.Current.Account.User.Id, order = OrderId, contact = ContactInformation };

                    using (HttpClient http = new HttpClient())
                    using (StringContent content = new StringContent(JsonConvert.SerializeObject(taskData), Encoding.UTF8, "application/json"))
                    using (HttpResponseMessage res = await http.PostAsync(Helper.AnalysisReportHelper.ServerAddress + "saveComplaints", content))
                    {
                        var reply = await res.Content.ReadAsStringAsync();
                        // Success means the body contains the exact text "code":"200", with the
                        // value quoted and no spaces; the HTTP status code itself is not checked.
                        if (reply.Contains("\"code\":\"200\""))
                        {
                            uiContext.Post(_ => HandyControl.Controls.MessageBox.Success("提交成功！"), null);
                        }
                        else
                        {
                            uiContext.Post(_ => HandyControl.Controls.MessageBox.Error("提交失败！"), null);
                        }
                    }
                }
                catch (Exception) {
                    // Network, serialization and account-lookup errors all end here, with the same
                    // box as a rejected reply.
                    uiContext.Post(_ => HandyControl.Controls.MessageBox.Error("提交失败！"), null);
                }
            });
            // The checks above return early and keep the dialog open; only a request that was
            // actually sent closes it.
            Close();
        }
        private void Close()
        {
            CloseAction?.Invoke();
        }
        private void CustomerService()
        {
            // The property has no notifying setter, so the change notice is raised by hand for
            // bindings to see the new value.
            IsShowWxServer = true;
            RaisePropertyChanged("IsShowWxServer");
        }
    }
}
