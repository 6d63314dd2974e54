// The library's example: opens the first bar code scanner, reads the labels given to it through ReadNotify and
// GetNextReaderData on a Windows Forms message loop, and prints each (text, type, source, time). It ends when no
// label comes for a while (2 seconds, or the milliseconds given as the first argument).
using System;
using System.Windows.Forms;
using Symbol;
using Symbol.Barcode;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        int idleMs = args.Length > 0 ? int.Parse(args[0]) : 2000;
        using (Reader reader = new Reader())
        using (Timer idle = new Timer { Interval = idleMs })
        {
            Console.WriteLine("Reading from {0}", reader.Text);
            reader.Actions.Enable();
            EventHandler onRead = delegate
            {
                ReaderData rd = reader.GetNextReaderData();
                if (rd == null || rd.Result != Results.SUCCESS)
                    return;
                Console.WriteLine("{0}\t{1}\t{2}\t{3:yyyy-MM-dd HH:mm:ss.fff}", rd.Text, rd.Type, rd.Source, rd.TimeStamp);
                idle.Stop();
                idle.Start();
                reader.Actions.Read(rd);
            };
            reader.ReadNotify += onRead;
            // Detaching the handler first keeps the read cancelled by Disable from being dispatched to
            // this thread after its message loop has ended.
            idle.Tick += delegate { idle.Stop(); reader.ReadNotify -= onRead; Application.ExitThread(); };
            reader.Actions.Read(reader.Actions.NewReaderData());
            idle.Start();
            Application.Run();
            reader.Actions.Disable();
        }
    }
}
