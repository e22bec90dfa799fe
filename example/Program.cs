// Saves one shared-object source of each kind to XML and loads them back, then shows each in its
// discovery control, one a tab, and checks what the user left there when the window is closed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using sessioninterfaces.Collection;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.DiscoveryControls;

namespace example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            string computers = Path.Combine(Path.GetTempPath(), "example-computers.txt");
            File.WriteAllLines(computers, new[] { "ws01", "ws02" });
            NetAppFileServerSource netApp = new NetAppFileServerSource();
            netApp.NetAppFilerList.Add("filer1");
            netApp.NetAppFilerList.Add("filer2");
            List<SharedObjectSource> sources = new List<SharedObjectSource>
            {
                new ComputerNameSource("ws01"),
                new IPRangeSource(new IPRange(new byte[] { 10, 0, 0, 1 }, new byte[] { 10, 0, 0, 50 }),
                    new List<IPRange> { new IPRange(new byte[] { 10, 0, 0, 7 }, new byte[] { 10, 0, 0, 9 }) }),
                new FilePathSource(computers),
                new WindowsFileServerSource("fs1", @"\\fs1\docs"),
                netApp
            };

            string path = Path.Combine(Path.GetTempPath(), "example-sources.xml");
            new CollectionItem<List<SharedObjectSource>>(path, sources).Save();
            CollectionItem<List<SharedObjectSource>> loaded = new CollectionItem<List<SharedObjectSource>>(path);
            loaded.Load();
            Console.WriteLine("Saved {0} sources to {1} and loaded them back:", sources.Count, path);
            for (int i = 0; i < loaded.Item.Count; i++)
                Console.WriteLine("  {0} {1}: {2}", loaded.Item[i].GetType().Name, loaded.Item[i].ToStringEx(),
                    loaded.Item[i].Equals(sources[i]) ? "equal to the saved one" : "differs from the saved one");

            NameUserControl name = new NameUserControl();
            name.Initialize((NameSource)loaded.Item[0]);
            IPRangeUserControl range = new IPRangeUserControl();
            range.Initialize((IPRangeSource)loaded.Item[1]);
            FileUserControl file = new FileUserControl();
            file.Initialize((FilePathSource)loaded.Item[2]);
            FileServerUserControl server = new FileServerUserControl();
            server.Initialize((WindowsFileServerSource)loaded.Item[3]);
            NetAppSettingsUserControl filer = new NetAppSettingsUserControl();
            filer.Initialize((NetAppFileServerSource)loaded.Item[4]);

            Form form = new Form { Text = "Discovery sources", Width = 640, Height = 520 };
            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            UserControl[] controls = { name, range, file, server, filer };
            foreach (UserControl control in controls)
            {
                TabPage page = new TabPage(control.GetType().Name);
                control.Dock = DockStyle.Fill;
                page.Controls.Add(control);
                tabs.TabPages.Add(page);
            }
            form.Controls.Add(tabs);
            form.FormClosed += delegate
            {
                foreach (ISharedObjectSourceUserControl control in controls)
                    Console.WriteLine("{0}: valid {1}, source {2}", control.GetType().Name, control.ValidateSource(),
                        control.Source == null ? "none" : control.Source.ToStringEx());
            };
            Application.Run(form);
            File.Delete(path);
            File.Delete(computers);
        }
    }
}
