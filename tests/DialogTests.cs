/*
 * Tests of project file storage, the tree clipboard, the status dialog and gateway counting.
 * DALGateway stores a gateway collection to a file and reads it back, and reading must give an
 * empty collection for a foreign or missing file. MyClipboard copies or moves MyTreeNode data to
 * the selected node, and frmConnStatus is updated from a worker thread while a timer repaints it.
 * Utility.SelectGateway is checked against gateways built by Gateway.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using FENVANOR.Tree.Helpers;
using Tallavel.DCIP.Config;
using Tallavel.DCIP.Config.DB;
using Tallavel.SIM.Config;
using Xunit;

public class DialogTests
{
	static DCIPGateway Gateway(int partid, string name, byte number)
	{
		DCIPGateway gw = new DCIPGateway();
		gw.PartID = partid;
		gw.PartName = "Haus";
		gw.Name = name;
		// Number 1 gives VABUS address 209 (0xD1) and the address text "0xFFD1".
		gw.VabusAddress = (byte)(number + 208);
		gw.Address = "0xFFD" + number;
		return gw;
	}

	[Fact]
	public void ProjectFileRoundTripAndUnreadableFiles()
	{
		DCIPGatewayCollection project = new DCIPGatewayCollection();
		DCIPGateway dcip740 = Gateway(5, "DCIP1", 1);
		DCIPEntry entry = new DCIPEntry();
		entry.Address = "3";
		entry.Designation = "Müller";
		entry.ConnectedBus = DCIPDestination.SUS;
		dcip740.Entries.Add(entry);
		DCIPDisplaytext text = new DCIPDisplaytext();
		text.Lines = new string[] { "Tür", "offen" };
		dcip740.Displaytexts.Add(text);
		dcip740.Project.ProjectName = "Projekt A";
		SIMGateway sim = new SIMGateway();
		sim.AddressDeviceType[2] = "Telefon";
		sim.VariableFunctions = new SIMMessageCollection();
		dcip740.SIMGateway.Add(sim);
		project.Add(dcip740);
		project.Add(Gateway(5, "DCIP1", 2));
		DCIPGateway dcip600 = Gateway(5, "DCIP2", 1);
		DCIPIO io = new DCIPIO();
		io.Number = 3;
		io.Functions.Add(new DCIPIOFunction());
		dcip600.IOs.Add(io);
		project.Add(dcip600);

		// A directory named with a new Guid keeps runs apart, and it is removed with its files at
		// the end.
		string dir = Path.Combine(Path.GetTempPath(), "i5dal" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string first = Path.Combine(dir, "a.xml"), second = Path.Combine(dir, "b.xml");
		DALGateway dal = new DALGateway();
		dal.StoreAllGatewaysByFileName(project, first);
		DCIPGatewayCollection loaded = dal.GetAllGatewaysByFileName(first);
		dal.StoreAllGatewaysByFileName(loaded, second);
		Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
		Assert.Equal(3, loaded.Count);
		Assert.Equal("Müller", loaded[0].Entries[0].Designation);
		Assert.Equal("offen", loaded[0].Displaytexts[0].Lines[1]);
		Assert.Equal("Telefon", loaded[0].SIMGateway[0].AddressDeviceType[2]);
		Assert.Equal(3, loaded[2].IOs[0].Number);
		Assert.Equal(project[1].ID, loaded[1].ID);

		// Well-formed XML whose content is not a project must load as empty, and so must a missing
		// file.
		File.WriteAllText(second, "<Anlage>kein Projekt</Anlage>");
		Assert.Empty(dal.GetAllGatewaysByFileName(second));
		Assert.Empty(dal.GetAllGatewaysByFileName(Path.Combine(dir, "fehlt.xml")));
		Directory.Delete(dir, true);
	}

	static MyTreeNode Node(string text, int id)
	{
		MyTreeNode node = new MyTreeNode();
		node.Text = text;
		node.ID = id;
		node.Root = 7;
		node.Description = "Knoten " + text;
		return node;
	}

	[Fact]
	public void ClipboardCopyCutPasteKeepsNodeData()
	{
		TreeView tree = new TreeView();
		MyTreeNode root = Node("Projekt", 1), a = Node("A", 2), b = Node("B", 3);
		a.ForeColor = Color.Blue;
		root.Nodes.Add(a);
		root.Nodes.Add(b);
		tree.Nodes.Add(root);

		MyClipboard.Copy(a);
		tree.SelectedNode = b;
		MyClipboard.Paste(tree);
		// The pasted copy becomes the first child of the selected node b and keeps text, ID, Root
		// and Description, while a stays under root.
		MyTreeNode copy = (MyTreeNode)b.Nodes[0];
		Assert.Equal(new object[] { "A", 2, 7, "Knoten A" }, new object[] { copy.Text, copy.ID, copy.Root, copy.Description });
		Assert.Same(root, a.Parent);

		MyClipboard.Cut(a);
		Assert.Equal(Color.Gray, a.ForeColor);
		MyClipboard.Paste(tree);
		// Cut greys the source. Pasting then adds a node as b's second child with the original
		// colour, detaches a and empties the clipboard.
		MyTreeNode moved = (MyTreeNode)b.Nodes[1];
		Assert.Equal(new object[] { 2, 7, "Knoten A" }, new object[] { moved.ID, moved.Root, moved.Description });
		Assert.Equal(Color.Blue, moved.ForeColor);
		Assert.Null(a.Parent);
		Assert.False(MyClipboard.IsFull);
	}

	[Fact]
	public void StatusDialogClosesOnWorkerFinishAndReportsCancel()
	{
		// The worker reports progress and messages while the window paints: a bar or label set on
		// the worker's thread broke Mono's painting, whose error then closed all windows.
		Exception paintError = null;
		ThreadExceptionEventHandler caught = (s, e) => paintError = e.Exception;
		// A 1 ms timer repaints the form while the worker changes it, so a cross-thread paint
		// error would land in paintError.
		System.Windows.Forms.Timer paint = new System.Windows.Forms.Timer { Interval = 1 };
		frmConnStatus status = new frmConnStatus();
		paint.Tick += (s, e) => status.Refresh();
		status.Shown += (s, e) =>
		{
			paint.Start();
			// The worker sets the label for i up to 20000, then sets Percent to i modulo 101,
			// sleeping every 50 steps. At the end it closes the form itself.
			new Thread(() =>
			{
				for (int i = 0; i <= 40000; i++)
				{
					if (i <= 20000)
						status.lblMessage.Text = "Adr.: " + i;
					else
						status.Percent = i % 101;
					if (i % 50 == 0)
						Thread.Sleep(1);
				}
				status.Close();
			}).Start();
		};
		Application.ThreadException += caught;
		try
		{
			// frmConnStatusBreak returns false here, where the worker closes the form, and true
			// below, where Cancel is clicked.
			Assert.False(status.frmConnStatusBreak());
		}
		finally
		{
			Application.ThreadException -= caught;
			paint.Dispose();
		}
		Assert.Null(paintError);
		// The last value set is 40000 % 101 = 4, and the label last changed at i = 20000.
		Assert.Equal(40000 % 101, status.Percent);
		Assert.Equal("Adr.: 20000", status.lblMessage.Text);

		frmConnStatus cancelled = new frmConnStatus();
		cancelled.Shown += (s, e) => cancelled.CancelButton.PerformClick();
		Assert.True(cancelled.frmConnStatusBreak());
	}

	[Fact]
	public void NextSivsNumberCountsOnlySivsOfTheSelectedDcip()
	{
		DCIPGatewayCollection gwcol = new DCIPGatewayCollection();
		gwcol.Add(Gateway(5, "DCIP1", 1));
		gwcol.Add(Gateway(5, "DCIP2", 1));
		gwcol.Add(Gateway(5, "DCIP1", 2));
		gwcol.Add(Gateway(9, "DCIP1", 6));
		gwcol.Add(Gateway(5, "DCIP1", 3));
		Utility utility = new Utility();
		// Index 0 is part 5, DCIP1, and gateways 0, 2 and 4 share that part and name, giving 3.
		// Index 1, DCIP2, matches only itself, and the part 9 gateway counts for neither.
		Assert.Equal(3, utility.SelectGateway(gwcol, 0));
		Assert.Equal(1, utility.SelectGateway(gwcol, 1));
	}
}
