/*
 * Tests ComplaintViewModel. Submission tests point STATISTICS_SERVER at a loopback address and run
 * SubmitCommand under a fake UI context that captures the first posted callback. They then run
 * that callback and read which message box it reached from the exception's stack. Other tests
 * check closing, the customer-service panel, rejection of incomplete input and the phone-number
 * check directly.
 */
using Netpower.AppBase;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using TextVoiceConvert.ViewModel;
using Xunit;

namespace TextVoiceConvert.Tests
{
    public class ComplaintViewModelTests
    {
        // Stands for the UI thread's context: keeps the box that the reply hands to it.
        class UiContext : SynchronizationContext
        {
            public TaskCompletionSource<Action> Posted { get; } = new TaskCompletionSource<Action>();

            /// <summary>
            /// TrySetResult keeps only the first callback posted, and later posts are dropped.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => Posted.TrySetResult(() => d(state));
        }

        // The box needs WPF, which this test host does not load: the stack of its failure names the box.
        static async Task<string> ShownBox(UiContext ui)
        {
            // If nothing is posted within 10 seconds, WaitAsync throws TimeoutException and the
            // test fails.
            Action box = await ui.Posted.Task.WaitAsync(TimeSpan.FromSeconds(10));
            // The captured callback runs here on the test thread, and Record.Exception returns
            // what it throws.
            return Record.Exception(box).StackTrace;
        }

        static string FreeAddress()
        {
            // Port 0 lets the OS choose a free port. Stopping the probe frees it, so a listener
            // can bind it, or nothing answers there.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            return address;
        }

        static UiContext SubmitOnUiThread(ComplaintViewModel viewModel)
        {
            UiContext ui = new UiContext();
            SynchronizationContext previous = SynchronizationContext.Current;
            // Setting the context only around Execute lets the command's async code capture ui.
            // Restoring it afterwards keeps the test's own awaits from posting into ui.
            SynchronizationContext.SetSynchronizationContext(ui);
            viewModel.SubmitCommand.Execute(null);
            SynchronizationContext.SetSynchronizationContext(previous);
            return ui;
        }

        [Fact]
        public async Task SubmitPostsTheComplaintAndClosesTheDialog()
        {
            string address = FreeAddress();
            using HttpListener server = new HttpListener();
            server.Prefixes.Add(address);
            server.Start();
            // The variable is process-wide, so every test that reads ServerAddress afterwards gets
            // this address.
            Environment.SetEnvironmentVariable("STATISTICS_SERVER", address);
            bool closed = false;
            ComplaintViewModel viewModel = new ComplaintViewModel { SubmitContent = "声音太小", OrderId = "A1", ContactInformation = "13812345678", CloseAction = () => closed = true };

            UiContext ui = SubmitOnUiThread(viewModel);

            // Asserting before any request is served shows CloseAction runs synchronously inside
            // Execute, ahead of the reply.
            Assert.True(closed);
            HttpListenerContext request = await server.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal("/saveComplaints", request.Request.Url.AbsolutePath);
            JObject body = JObject.Parse(new StreamReader(request.Request.InputStream).ReadToEnd());
            // Answering code "200" is what leads to MessageBox.Success, checked below. The reply
            // is sent before the body assertions run.
            request.Response.Close(System.Text.Encoding.UTF8.GetBytes("{\"code\":\"200\"}"), false);
            Assert.Equal("声音太小", (string)body["content"]);
            Assert.Equal("A1", (string)body["order"]);
            Assert.Equal("13812345678", (string)body["contact"]);
            Assert.Equal(AppManager.Current.Account.User.Id, (string)body["userId"]);
            Assert.Contains("MessageBox.Success", await ShownBox(ui));
        }

        [Fact]
        public async Task SubmitReportsAFailedPostOnTheUiThread()
        {
            // The probe has released this port and nothing listens on it, so the post fails and
            // the error box is expected.
            Environment.SetEnvironmentVariable("STATISTICS_SERVER", FreeAddress());
            ComplaintViewModel viewModel = new ComplaintViewModel { SubmitContent = "声音太小", OrderId = "A1", ContactInformation = "13812345678" };

            UiContext ui = SubmitOnUiThread(viewModel);

            Assert.Contains("MessageBox.Error", await ShownBox(ui));
        }

        /// <summary>
        /// Each row leaves one field bad: empty content, empty order, a whitespace contact, or an
        /// eleven-digit contact starting "12".
        /// </summary>
        [Theory]
        [InlineData("", "A1", "")]
        [InlineData("内容", "", "13812345678")]
        [InlineData("内容", "A1", " ")]
        [InlineData("内容", "A1", "12345678901")]
        public void SubmitRefusesIncompleteInputAndKeepsTheDialogOpen(string content, string order, string contact)
        {
            bool closed = false;
            ComplaintViewModel viewModel = new ComplaintViewModel { SubmitContent = content, OrderId = order, ContactInformation = contact, CloseAction = () => closed = true };

            // The error box needs WPF, which this test host does not load, so it throws here.
            Record.Exception(() => viewModel.SubmitCommand.Execute(null));

            // Execute may throw while showing the error box, but the dialog must still not have
            // closed.
            Assert.False(closed);
        }

        [Fact]
        public void CloseCommandClosesTheDialog()
        {
            bool closed = false;
            ComplaintViewModel viewModel = new ComplaintViewModel { CloseAction = () => closed = true };

            viewModel.CloseCommand.Execute(null);

            Assert.True(closed);
        }

        [Fact]
        public void CustomerServiceShowsTheWeChatPanel()
        {
            ComplaintViewModel viewModel = new ComplaintViewModel();
            string raised = null;
            // Only the last raised name is kept, so IsShowWxServer must be the final notification.
            viewModel.PropertyChanged += (sender, e) => raised = e.PropertyName;

            viewModel.CustomerServiceCommand.Execute(null);

            Assert.True(viewModel.IsShowWxServer);
            Assert.Equal("IsShowWxServer", raised);
        }

        /// <summary>
        /// Numbers starting "13" and "19" pass and one starting "12" fails. Ten or twelve digits
        /// fail, and so does a letter in the last place.
        /// </summary>
        [Theory]
        [InlineData("13812345678", true)]
        [InlineData("19912345678", true)]
        [InlineData("12812345678", false)]
        [InlineData("1381234567", false)]
        [InlineData("138123456789", false)]
        [InlineData("1381234567a", false)]
        public void IsPhoneNumberAcceptsElevenDigitMobileNumbersOnly(string phone, bool expected)
        {
            Assert.Equal(expected, new ComplaintViewModel().IsPhoneNumber(phone));
        }
    }
}
