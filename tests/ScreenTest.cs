using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using OBRIDOR.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OBRIDOR.Tests
{
    /// <summary>
    /// Each test gets its own API stand-in on a free loopback port, a fresh frmMain.cFig pointed
    /// at it, and a Forms timer that reads and answers (Yes/OK) every message box the forms show.
    /// </summary>
    public abstract class ScreenTest : IDisposable
    {
        protected readonly List<string> Messages = new List<string>();
        protected readonly WarehouseApi Api;
        readonly Timer answer = new Timer { Interval = 50 };

        protected ScreenTest()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/obridor/api/";
            free.Stop();
            Api = new WarehouseApi(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "warehouse.txt"));
            Api.Start(url);
            frmMain.cFig = new Config { URL = url };
            answer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().ToList().Where(f => f.GetType().Name == "MessageBoxForm"))
                {
                    Messages.Add((string)Field<object>(box, "msgbox_text"));
                    box.DialogResult = DialogResult.Yes;
                }
            };
            answer.Start();
        }

        public void Dispose()
        {
            answer.Dispose();
            CloseAll();
            Api.Stop();
        }

        static void CloseAll()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
        }

        /// <summary>Puts a pallet in stock through the API, as a check-in elsewhere would.</summary>
        protected static void Stock(string pallet, string code, int pcs, int idLocation, string impid = "elsewhere")
        {
            frmMain.cFig.JsonExcec(frmMain.cFig.URL + "InssertImportStock.php?Barcode=" + pallet + "&Location=" + idLocation
                + "&Code=" + code + "&impid=" + impid + "&Pcs=" + pcs + "&User=OP0");
        }

        protected static void Login(string user)
        {
            frmMain.cFig.ListUser = new List<string> { user };
        }

        protected static T Open<T>(T form) where T : Form
        {
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static T Field<T>(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        protected static string Text(Form form, string control)
        {
            return Field<Control>(form, control).Text;
        }

        /// <summary>Focuses the box, types the text and sends Enter, as a scanner does.</summary>
        protected static void Scan(Form form, string box, string text)
        {
            TextBox tb = Field<TextBox>(form, box);
            tb.Focus();
            Application.DoEvents();
            tb.Text = text;
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tb, new object[] { new KeyPressEventArgs((char)Keys.Enter) });
            Application.DoEvents();
        }

        protected static void Click(Form form, string menuItem)
        {
            Field<MenuItem>(form, menuItem).PerformClick();
            Application.DoEvents();
        }

        /// <summary>
        /// Runs act on the next visible form of the type once it opens (ShowDialog blocks the
        /// caller); after ten seconds without one every open form is closed, so a test fails
        /// instead of hanging.
        /// </summary>
        protected static void When(Type type, Action<Form> act)
        {
            Timer timer = new Timer { Interval = 50 };
            DateTime end = DateTime.Now.AddSeconds(10);
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType() == type && f.Visible);
                if (form == null && DateTime.Now < end)
                    return;
                timer.Dispose();
                if (form != null)
                    act(form);
                else
                    CloseAll();
            };
            timer.Start();
        }
    }
}
