using System;
using System.Windows.Forms;

namespace FENVANOR.Tree.Helpers
{
	/// <summary>
	/// TreeNode mit der Datensatz-ID, der ID des Wurzelknotens und einer Beschreibung.
	/// </summary>
	public class MyTreeNode : TreeNode
	{
		private int _id;
		private int _root;
		private string _description;

		public MyTreeNode()
		{
			_description = "";
		}

		/// <summary>
		/// ID des Knotens.
		/// </summary>
		public int ID
		{
			get { return _id;}
			set { _id = value;}
		}

		/// <summary>
		/// ID des Wurzelknotens des Baums.
		/// </summary>
		public int Root
		{
			get { return _root;}
			set { _root = value;}
		}

		/// <summary>
		/// Beschreibung des Knotens.
		/// </summary>
		public string Description
		{
			get { return _description;}
			set { _description = value;}
		}

		/// <summary>
		/// Kopie des Knotens samt Unterknoten; ID, Root und Description werden mitkopiert.
		/// </summary>
		public override object Clone()
		{
			MyTreeNode node = (MyTreeNode)base.Clone();
			node.ID = _id;
			node.Root = _root;
			node.Description = _description;
			return node;
		}
	}
}
