using System;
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
            return (T)s_Invoker.Invoke(func);
        }

        public static void Run(Action action)
        {
            s_Invoker.Invoke(action);
        }

        public static void Post(Action action)
        {
            s_Invoker.BeginInvoke(action);
        }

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
            return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, System.Reflection.BindingFlags.Instance
                | System.Reflection.BindingFlags.NonPublic).Invoke(target, args);
        }
    }
}
