/*
 * Provides the shared test harness. Ui starts one STA thread with a message loop and marshals test
 * delegates onto it, and FormTest builds on it to create and show a MainForm for each test.
 * FormTest points PORTLIBRARY_DEVICES at a fresh temporary folder before creating the form and
 * plugs simulated devices into that folder. It reads the form's private controls and calls its
 * private handlers through Ui's reflection helpers. Parallel runs are turned off because the
 * environment variable is process-wide and all tests share one UI thread.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TriggerBoxConfiguration.Tests
{
    /// <summary>
    /// One UI thread with a message loop for all tests; test code runs on it through Run.
    /// </summary>
    static class Ui
    {
        static readonly Control s_Invoker;

        /// <summary>
        /// The control is created on the new thread so that Invoke and BeginInvoke run delegates
        /// there; the caller blocks on ready until its handle exists, and the thread is a
        /// background one so it does not keep the process alive after the tests.
        /// </summary>
        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Control invoker = null;
            Thread thread = new Thread(() =>
            {
                invoker = new Control();
                invoker.CreateControl();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            s_Invoker = invoker;
        }

        public static T Run<T>(Func<T> func)
        {
            // Invoke blocks until the delegate has run on the UI thread and passes back its result
            // as an object, hence the cast.
            return (T)s_Invoker.Invoke(func);
        }

        public static void Run(Action action)
        {
            s_Invoker.Invoke(action);
        }

        public static void Post(Action action)
        {
            // Unlike Run, returns at once without waiting for the action to run.
            s_Invoker.BeginInvoke(action);
        }

        /// <summary>
        /// The condition is evaluated on the UI thread every 100 ms; the deadline is checked only
        /// after a false result, so with the default 15 seconds the test fails with "timed out" on
        /// the first false check past that point.
        /// </summary>
        public static void WaitFor(Func<bool> condition, int seconds = 15)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!Run(condition))
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(100);
            }
        }

        public static T Field<T>(object target, string name)
        {
            // Only non-public instance fields of the runtime type are searched, so a private field
            // declared on a base class is not found.
            return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
        }
    }

    /// <summary>
    /// A shown MainForm scanning a device folder of its own, with the devices plugged into it.
    /// </summary>
    public abstract class FormTest : IDisposable
    {
        protected readonly string m_Devices = Path.Combine(Path.GetTempPath(), "tbtest-" + Guid.NewGuid().ToString("N"));
        protected readonly MainForm m_Form;
        protected TriggerBoxDevice.Device m_Device;

        protected FormTest()
        {
            Directory.CreateDirectory(m_Devices);
            Environment.SetEnvironmentVariable("PORTLIBRARY_DEVICES", m_Devices);
            m_Form = Ui.Run(() => { MainForm form = new MainForm(); form.Show(); return form; });
        }

        public virtual void Dispose()
        {
            if (!Ui.Run(() => m_Form.IsDisposed))
            {
                CloseForm();
            }
            m_Device?.Dispose();
            Directory.Delete(m_Devices, true);
        }

        /// <summary>
        /// Closes the form as the user would; its scan timer, which only the process's end stops,
        /// is stopped first so that it leaves the next test's devices alone.
        /// </summary>
        protected void CloseForm()
        {
            Ui.Run(() =>
            {
                Get<System.Windows.Forms.Timer>("m_PortScanTimer").Stop();
                m_Form.Close();
            });
        }

        protected TriggerBoxDevice.Device Plug(string description = "TriggerBox2 LSL", string vid = "1103", string pid = "0022")
        {
            return Plug(new TriggerBoxDevice.Device(m_Devices, description, vid, pid));
        }

        protected TriggerBoxDevice.Device Plug(TriggerBoxDevice.Device device)
        {
            m_Device = device;
            m_Device.Start();
            return m_Device;
        }

        protected T Get<T>(string name)
        {
            return Ui.Field<T>(m_Form, name);
        }

        protected string Status
        {
            get { return Ui.Run(() => Get<Label>("Connection_Status").Text); }
        }

        protected string ErrorOf(string controlName)
        {
            object errorProvider = Get<object>("errorProvider");
            return (string)errorProvider.GetType().GetMethod("GetError")
                .Invoke(errorProvider, new object[] { Get<Control>(controlName) });
        }

        protected void Click(string handler)
        {
            Ui.Call(m_Form, handler, null, EventArgs.Empty);
        }

        protected void WaitForStatus(string status, int seconds = 15)
        {
            Ui.WaitFor(() => Get<Label>("Connection_Status").Text == status, seconds);
        }
    }
}
