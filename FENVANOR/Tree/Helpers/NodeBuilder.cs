/*
 * Loads a tree of nodes from database rows and writes an edited tree back. BuildTree fills vTable,
 * then GetRootNode takes the one row with ParentID -1 and AddNode attaches children by ParentID
 * recursively, so vTable must be loaded before either runs. SaveTree deletes the stored tree, adds
 * the root, then SaveNode walks children depth first, storing each under its parent's new ID. Each
 * saved row gets a string serial from the shared vLastSerial.
 */
using System;
using System.Data;

namespace FENVANOR.Tree.Helpers
{
	public class NodeBuilder
	{
		private DataTable vTable;
		/// <summary>
		/// Static, so shared by every instance; it holds the last serial issued so the next one is
		/// always larger.
		/// </summary>
		private static long vLastSerial;

		public NodeBuilder()
		{}

		private MyTreeNode GetRootNode()
		{
			DataRow[] vRows = vTable.Select("ParentID=-1");
			MyTreeNode vRoot;
			// Zero or several rows with ParentID -1 throw, so the table must hold exactly one
			// root.
			if(vRows.Length == 1)
			{
				vRoot = new MyTreeNode();
				vRoot.ID = DB.GetNumber(vRows[0]["NodeID"]);
				vRoot.Text = DB.GetString(vRows[0]["Name"]);
				vRoot.Description = DB.GetString(vRows[0]["Description"]);
				vRoot.Root = DB.GetNumber(vRows[0]["RootID"]);
				vRoot.ForeColor = System.Drawing.Color.FromArgb
					(
					DB.GetNumber(vRows[0]["R"]),
					DB.GetNumber(vRows[0]["G"]),
					DB.GetNumber(vRows[0]["B"])
					);
				return vRoot;
			}
			else
			{
				throw new Exception("Exception building the tree...");
			}
		}

		private void AddNode(MyTreeNode iTreeNode)
		{
			MyTreeNode vNewNode;
			// Each child's own subtree is filled before the child is added to its parent.
			foreach(DataRow vRow in vTable.Select("ParentID=" + iTreeNode.ID.ToString()))
			{
				vNewNode = new MyTreeNode();
				vNewNode.ID = DB.GetNumber(vRow["NodeID"]);
				vNewNode.Text = DB.GetString(vRow["Name"]);
				vNewNode.Description = DB.GetString(vRow["Description"]);
				vNewNode.Root = DB.GetNumber(vRow["RootID"]);
				vNewNode.ForeColor = System.Drawing.Color.FromArgb
					(
					DB.GetNumber(vRow["R"]),
					DB.GetNumber(vRow["G"]),
					DB.GetNumber(vRow["B"])
					);
				AddNode(vNewNode);
				iTreeNode.Nodes.Add(vNewNode);
			}
		}

		private void SaveNode(MyTreeNode iParent, DB iDataBase)
		{
			foreach(MyTreeNode vTreeNode in iParent.Nodes)
			{
				// Nodes saved within one clock tick each get a serial of their own.
				vLastSerial = Math.Max(vLastSerial + 1, DateTime.Now.Ticks);
				string vIdentifier = vLastSerial.ToString();
				// The returned ID replaces the node's ID before the recursive call, so its
				// children are stored under the new parent ID.
				vTreeNode.ID = iDataBase.AddNode
					(
					iParent.Root,
					iParent.ID,
					vTreeNode.Text,
					vTreeNode.Description,
					vTreeNode.ForeColor.R,
					vTreeNode.ForeColor.G,
					vTreeNode.ForeColor.B,
					vIdentifier
					);
				vTreeNode.Root = iParent.Root;
				SaveNode(vTreeNode, iDataBase);
			}
		}

		public MyTreeNode BuildTree(int iRootID)
		{
			DB vDataBase = new DB();
			vTable = vDataBase.GetTree(iRootID);
			vDataBase.Dispose();
			MyTreeNode vRoot = GetRootNode();
			AddNode(vRoot);
			return vRoot;
		}

		public void DeleteTree(int iID)
		{
			DB vDataBase = new DB();
			vDataBase.DeleteTree(iID);
			vDataBase.Dispose();
		}

		public void SaveTree(MyTreeNode iTreeNode)
		{
			DB vDataBase = new DB();
			vDataBase.DeleteTree(iTreeNode.ID);
			// With last serial 500, Ticks 480 gives 501 and Ticks 900 gives 900.
			vLastSerial = Math.Max(vLastSerial + 1, DateTime.Now.Ticks);
			string vIdentifier = vLastSerial.ToString();
			int vRootID = vDataBase.AddRootNode(iTreeNode.Text,
					iTreeNode.Description,
					iTreeNode.ForeColor.R,
					iTreeNode.ForeColor.G,
					iTreeNode.ForeColor.B,
					vIdentifier
					);
			iTreeNode.ID = vRootID;
			// The root is its own root; SaveNode copies this Root to every descendant.
			iTreeNode.Root = vRootID;
			SaveNode(iTreeNode, vDataBase);
			vDataBase.Dispose();
		}
	}
}
