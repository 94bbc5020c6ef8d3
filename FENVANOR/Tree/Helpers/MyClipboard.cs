/*
 * Holds at most one tree node at a time, in static state shared by all callers, for copy, cut and
 * paste into a TreeView. Copy and Cut first call Clean, then record the node, its current fore
 * color and the action string; Cut also greys the node. Paste adds a clone under the target tree's
 * selected node. For a cut, Paste then removes the original and empties the clipboard.
 */
using System;
using System.Collections.Generic;
using FENVANOR.Tree.Helpers;

namespace FENVANOR.Tree.Helpers{
    public class MyClipboard {
        private static MyTreeNode ClipboardNode;
        /// <summary>
        /// Saved so Clean and Paste can give the node back its own color after Cut has greyed it.
        /// </summary>
        private static System.Drawing.Color ClipboardNodeColor;
        /// <summary>
        /// Holds "Copy" or "Cut", is empty after Clean, and is null before the first use.
        /// </summary>
        private static string ClipboardAction;


        public static bool IsFull {
            get {
                if (ClipboardNode != null) {
                    return true;
                }
                return false;
            }
        }

        public static string Action {
            get {
                return ClipboardAction;
            }
        }

        public static MyTreeNode Node {
            get {
                return ClipboardNode;
            }
        }

        public static System.Drawing.Color NodeColor {
            get {
                return ClipboardNodeColor;
            }
        }

        /// <summary>
        /// Does nothing when the clipboard is empty, so it is safe to call before every Copy or
        /// Cut.
        /// </summary>
        public static void Clean() {
            if (ClipboardNode != null) {
                ClipboardNode.ForeColor = ClipboardNodeColor;
                ClipboardNode = null;
                ClipboardAction = "";
            }
        }

        public static void Copy(MyTreeNode iTreeNode) {
            Clean();
            if (iTreeNode != null) {
                ClipboardNode = iTreeNode;
                ClipboardNodeColor = iTreeNode.ForeColor;
                ClipboardAction = "Copy";
            }
        }

        public static void Cut(MyTreeNode iTreeNode) {
            Clean();
            if (iTreeNode != null) {
                ClipboardNode = iTreeNode;
                ClipboardNodeColor = iTreeNode.ForeColor;
                iTreeNode.ForeColor = System.Drawing.Color.Gray;
                ClipboardAction = "Cut";
            }
        }

        public static void Paste(System.Windows.Forms.TreeView iTargetTree) {
            if (iTargetTree.SelectedNode != null && ClipboardNode != null) {
                // A cut is refused when the selected node is the held node or lies below it; copies
                // go anywhere.
                for (System.Windows.Forms.TreeNode p = iTargetTree.SelectedNode; ClipboardAction == "Cut" && p != null; p = p.Parent) {
                    if (p == ClipboardNode) {
                        return;
                    }
                }
                MyTreeNode n = (MyTreeNode)ClipboardNode.Clone();
                // Set explicitly so a clone of a cut node does not keep the grey.
                n.ForeColor = ClipboardNodeColor;
                iTargetTree.SelectedNode.Nodes.Add(n);
                // After a copy the node stays held, so it can be pasted again and again.
                if (ClipboardAction == "Cut") {
                    ClipboardNode.Remove();
                    Clean();
                }
            }
        }
    }
}
