using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// UtpFocasLib keeps its handle in static fields, as the program does: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Productivity.FocasDetector.Tests
{
    /// <summary>
    /// A CNC on 127.0.0.1 that sends its description to each connection, or, without one, answers nothing.
    /// </summary>
    sealed class Cnc : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);

        public Cnc(string description)
        {
            _listener.Start();
            Port = (ushort)((IPEndPoint)_listener.LocalEndpoint).Port;
            if (description != null)
                new Thread(() => Serve(Encoding.ASCII.GetBytes(description))) { IsBackground = true }.Start();
        }

        public ushort Port { get; }

        /// <summary>
        /// The description of a machine in stubs/.
        /// </summary>
        public static string Machine(string name) => File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".cnc"));

        private void Serve(byte[] description)
        {
            try
            {
                while (true)
                    using (TcpClient client = _listener.AcceptTcpClient())
                        client.GetStream().Write(description, 0, description.Length);
            }
            catch (Exception)
            {
                // The listener was stopped.
            }
        }

        public void Dispose() => _listener.Stop();
    }

    /// <summary>
    /// FrmMain on the test's UI thread, its handlers called as its buttons call them. Mono runs every background
    /// worker's completion on the first UI thread, so all windows share one.
    /// </summary>
    sealed class Window : IDisposable
    {
        private static readonly Control Ui = StartUi();

        public Window()
        {
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", "AMD64");
            Form = (FrmMain)Ui.Invoke((Func<FrmMain>)(() =>
            {
                var form = new FrmMain();
                form.Show();
                return form;
            }));
        }

        private static Control StartUi()
        {
            Control ui = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                try
                {
                    ui = new Control();
                    ui.CreateControl();
                }
                catch (TypeInitializationException)
                {
                    // Mono can't open a display that is missing or resetting (hence -noreset): the tests then fail instead of waiting.
                }
                ready.Set();
                // Exit ends the message loop; the next window needs it again.
                while (ui != null)
                    Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            Assert.NotNull(ui);
            return ui;
        }

        public FrmMain Form { get; }

        public string Output => Run(() => Field<RichTextBox>("rtbOutput").Text);

        public T Field<T>(string name) => (T)typeof(FrmMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

        public T Run<T>(Func<T> function) => (T)Form.Invoke(function);

        public void Run(Action action) => Form.Invoke(action);

        public void Click(string handler) => Run(() => Handler(handler)());

        public Action Handler(string name) => () => typeof(FrmMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, new object[] { Form, EventArgs.Empty });

        public void Type(string box, string text) => Run(() => Field<TextBox>(box).Text = text);

        /// <summary>
        /// Types 127.0.0.1 and the port, clicks Inspect and waits until the inspection has ended.
        /// </summary>
        public string Inspect(string port)
        {
            Type("txtIPAddress", "127.0.0.1");
            Type("txtIPPort", port);
            Click("btnInspect_Click");
            Until(() => Run(() => Field<Button>("btnInspect").Enabled));
            return Output;
        }

        /// <summary>
        /// Waits for an open form, such as a dialog.
        /// </summary>
        public static Form OpenForm(Func<Form, bool> match)
        {
            Form found = null;
            Until(() => (found = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(match)) != null);
            return found;
        }

        public static void Until(Func<bool> condition)
        {
            for (int i = 0; !condition(); i++)
            {
                Assert.True(i < 400, "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose() => Ui.Invoke((Action)(() => Form.Dispose()));
    }
}
