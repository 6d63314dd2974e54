/*
 * Holds print commands in the order they were added, for one device context fixed at construction.
 * It replays them with IssueCmds, writes them as text or XML, and releases them with Dispose,
 * which disposes each command and then empties the list.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Symbol.Printing 
{
	internal class PrintCmdBuffer 
	{
		private ArrayList m_clsPrintCmds;
		private IntPtr m_hDC;

		public PrintCmdBuffer(IntPtr hDC)
		{
			m_clsPrintCmds = new ArrayList();
			m_hDC = hDC;
		}

		public void Add(PrintCmd cmd)
		{
			m_clsPrintCmds.Add(cmd);
		}

		public void Remove(PrintCmd cmd)
		{
			m_clsPrintCmds.Remove(cmd);
		}

		public void Sort()
		{
			m_clsPrintCmds.Sort();
		}

		public void IssueCmds()
		{
			foreach(PrintCmd cmd in m_clsPrintCmds)
			{
				cmd.IssueCmd(m_hDC);
			}
		}

		public void OutputToFile(StreamWriter output)
		{
			foreach(PrintCmd cmd in m_clsPrintCmds)
			{
				cmd.OutputToFile(output);
			}
		}

		public void OutputToFile(XmlTextWriter output)
		{
			foreach (PrintCmd cmd in m_clsPrintCmds)
			{
				cmd.OutputToXml(output);
			}
		}

		public void Clear()
		{
			m_clsPrintCmds.Clear();
		}

		/// <summary>
		/// Commands already disposed by their own IssueCmd are disposed again here; the text,
		/// polyline and bitmap commands zero their pointers when disposing, so nothing is freed
		/// twice.
		/// </summary>
		public void Dispose()
		{
			foreach(PrintCmd cmd in m_clsPrintCmds)
			{
				cmd.Dispose();
			}
			m_clsPrintCmds.Clear();
		}
	}
}
