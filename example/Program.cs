// Opens the computer picker and the discovery source controls, then saves and loads a list of
// shared-object sources, printing what it did.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using sessioninterfaces.Collection;
using sessioninterfaces.ComputerCollectionTypes;
using sessioninterfaces.DiscoveryControls;
using sessioninterfaces.SharedObjectType;

namespace example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            ComputerPickerDialog picker = new ComputerPickerDialog(new ISharedObjectType("Computer", null));
            picker.Shown += delegate { picker.Close(); };
            picker.ShowDialog();
            Console.WriteLine("Opened the computer picker: {0}", picker.Text);

            NameUserControl name = new NameUserControl();
            name.Initialize(new ComputerNameSource());
            IPRangeUserControl range = new IPRangeUserControl();
            range.Initialize(new IPRangeSource());
            FileUserControl file = new FileUserControl();
            file.Initialize(new FilePathSource());
            FileServerUserControl server = new FileServerUserControl();
            server.Initialize(new WindowsFileServerSource());
            Control[] controls = { name, range, file, server };
            Form form = new Form();
            foreach (Control control in controls)
            {
                control.Dock = DockStyle.Top;
                form.Controls.Add(control);
            }
            form.Shown += delegate { form.Close(); };
            form.ShowDialog();
            foreach (Control control in controls)
                Console.WriteLine("Opened {0}: source {1}", control.GetType().Name,
                    ((ISharedObjectSourceUserControl)control).Source.SourceTypeName);

            string path = Path.Combine(Path.GetTempPath(), "example-sources.xml");
            List<SharedObjectSource> sources = new List<SharedObjectSource>();
            sources.Add(new ComputerNameSource());
            sources.Add(new IPRangeSource());
            new CollectionItem<List<SharedObjectSource>>(path, sources).Save();
            CollectionItem<List<SharedObjectSource>> loaded = new CollectionItem<List<SharedObjectSource>>(path);
            loaded.Load();
            Console.WriteLine("Saved and loaded {0} sources to {1}:", loaded.Item.Count, path);
            foreach (SharedObjectSource source in loaded.Item)
                Console.WriteLine("  {0}", source.SourceTypeName);
            File.Delete(path);
        }
    }
}
