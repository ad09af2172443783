using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Jalrorix.Tests
{
    /// <summary>
    /// Runs the program as its start does: FormParent on a UI thread with its message loop,
    /// pointed at the web-server stand-in.
    /// </summary>
    public class AppFixture : IDisposable
    {
        public FormParent Parent;
        public AppContext Context { get { return Parent.Context; } }
        public Stubs.WebServer Server;
        public string FirstForm;

        public AppFixture()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            Server = new Stubs.WebServer(port, null);
            Server.Start();
            Environment.SetEnvironmentVariable("JALRORIX_SERVER", "http://127.0.0.1:" + port);
            // LoginServer looks the city up on an outside site: its request goes to a closed
            // port here, while the stand-in on this machine is reached directly.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9", true);

            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Parent = new FormParent();
                Parent.Shown += delegate { shown.Set(); };
                Application.Run(Parent);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            Assert.True(shown.WaitOne(60000), "the main window did not open");
            Assert.True(WaitFor(() => Context.mCurrentForm != null), "no screen was shown");
            FirstForm = OnUi(() => Context.mCurrentForm.Name);
        }

        /// <summary>
        /// Runs action on the UI thread, as a click does.
        /// </summary>
        public void OnUi(Action action)
        {
            Parent.Invoke(action);
        }

        public T OnUi<T>(Func<T> func)
        {
            return (T)Parent.Invoke(func);
        }

        /// <summary>
        /// Waits until condition holds, checking it on the UI thread.
        /// </summary>
        public bool WaitFor(Func<bool> condition, int ms = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (OnUi(condition))
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("App")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
