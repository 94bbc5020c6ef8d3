/*
 * Keeps one OLE DB connection to a Jet database file, opened in the constructor and held until
 * Dispose, and runs every query through commands created on that connection. Rows of a single
 * Nodes table form trees: a root row has ParentID -1, and every row of a tree carries its root's
 * NodeID in RootID, so GetTree and DeleteTree select or delete a whole tree by that one column.
 * Both add methods insert a row and then look up its NodeID again by Serial, so the returned ID
 * belongs to the new row only if each Serial is unique. GetNumber and GetString turn DBNull cells
 * from the returned tables into 0 or an empty string.
 */
using System;
using System.Data.OleDb;
using System.Data;

namespace FENVANOR.Tree
{
    public class DB : IDisposable
    {
        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        private OleDbConnection mConnection;

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public DB() 
        {
            this.mConnection = new OleDbConnection();
            this.mConnection.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=FENVANOR.Tree.mdb;";
            // The connection stays open for the object's whole life, and every method below relies
            // on that, so none of them may be called after Dispose.
            this.mConnection.Open();
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public void DeleteNode(Int32 iNodeID)
        {
            OleDbCommand tCommand = this.mConnection.CreateCommand();
            // Only the row with this NodeID is matched; removing a whole tree is done by
            // DeleteTree through RootID.
            tCommand.CommandText = "DELETE FROM [Nodes] WHERE [NodeID]=" + iNodeID.ToString();
            tCommand.ExecuteNonQuery();
            tCommand.Dispose();
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public void DeleteTree(Int32 iRootID)
        {
            OleDbCommand tCommand = this.mConnection.CreateCommand();
            tCommand.CommandText = "DELETE FROM [Nodes] WHERE [RootID]=" + iRootID.ToString();
            tCommand.ExecuteNonQuery();
            tCommand.Dispose();
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public Int32 AddRootNode(String iName, String iDescription, Int32 iRed, Int32 iGreen, Int32 iBlue, String iSerial)
        {
            String tSQL;
            Int32  tNodeID;
            OleDbCommand tCommand = this.mConnection.CreateCommand();

            // The root is inserted with ParentID -1, which GetRootNodes uses to find roots, and
            // without a RootID, because its own NodeID is not known until the row exists. OLE DB
            // placeholders are positional, so the parameters must be added in the order Name,
            // Description, Serial; their names play no part in matching.
            tSQL = "INSERT INTO [Nodes] (ParentID,Name,Description,R,G,B,Serial) VALUES(-1,?,?," + iRed.ToString() + "," + iGreen.ToString() + "," + iBlue.ToString() + ",?)";
            tCommand.CommandText = tSQL;
            // Null strings are stored as empty text rather than as DBNull.
            tCommand.Parameters.AddWithValue("@Name", iName ?? "");
            tCommand.Parameters.AddWithValue("@Description", iDescription ?? "");
            tCommand.Parameters.AddWithValue("@Serial", iSerial ?? "");
            tCommand.ExecuteNonQuery();
            tCommand.Parameters.Clear();
 
            tSQL = "SELECT [NodeID] FROM [Nodes] WHERE [Serial]=?";
            tCommand.CommandText = tSQL;
            tCommand.Parameters.AddWithValue("@Serial", iSerial ?? "");
            // ExecuteScalar yields the NodeID of the first matching row; the cast expects a 32-bit
            // integer column and throws if no row matched.
            tNodeID = (Int32)tCommand.ExecuteScalar();
            tCommand.Parameters.Clear();
             
            // RootID is set to the node's own ID so that GetTree and DeleteTree for this root
            // include the root row itself; for example, a new root given NodeID 7 ends up with
            // ParentID -1 and RootID 7.
            tSQL = "UPDATE [Nodes] SET [RootID]=" + tNodeID.ToString() + " WHERE [Serial]=?";
            tCommand.CommandText = tSQL;
            tCommand.Parameters.AddWithValue("@Serial", iSerial ?? "");
            tCommand.ExecuteNonQuery();
 
            tCommand.Dispose();
            return tNodeID;
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public Int32 AddNode(Int32 iRootID, Int32 iParentID, String iName, String iDescription, Int32 iRed, Int32 iGreen, Int32 iBlue, String iSerial)
        {
            String tSQL;
            Int32 tNodeID;
            OleDbCommand tCommand = this.mConnection.CreateCommand();

            // RootID and ParentID come straight from the caller, and nothing here checks that the
            // parent exists or belongs to that root.
            tSQL = "INSERT INTO [Nodes] (RootID,ParentID,Name,Description,R,G,B,Serial) VALUES(" + iRootID.ToString() + "," + iParentID.ToString() + ",?,?," + iRed.ToString() + "," + iGreen.ToString() + "," + iBlue.ToString() + ",?)";
            tCommand.CommandText = tSQL;
            tCommand.Parameters.AddWithValue("@Name", iName ?? "");
            tCommand.Parameters.AddWithValue("@Description", iDescription ?? "");
            tCommand.Parameters.AddWithValue("@Serial", iSerial ?? "");
            tCommand.ExecuteNonQuery();
            tCommand.Parameters.Clear();

            tSQL = "SELECT [NodeID] FROM [Nodes] WHERE [Serial]=?";
            tCommand.CommandText = tSQL; 
            tCommand.Parameters.AddWithValue("@Serial", iSerial ?? "");
            tNodeID = (Int32)tCommand.ExecuteScalar();
 
            tCommand.Dispose();
            return tNodeID;
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public DataTable GetTree(Int32 iRootID)
        {
            OleDbCommand tCommand = this.mConnection.CreateCommand();
            OleDbDataAdapter tAdapter = new OleDbDataAdapter();
            DataTable tTable = new DataTable();

            // Returns one tree as a flat table, root row included because its RootID equals its
            // NodeID; the hierarchy has to be rebuilt from ParentID.
            tCommand.CommandText = "SELECT * FROM [Nodes] WHERE [RootID]=" + iRootID.ToString();
            tAdapter.SelectCommand = tCommand;
            tAdapter.Fill(tTable);
            tAdapter.Dispose();
            tCommand.Dispose();

            return tTable;
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public DataTable GetRootNodes()
        {
            OleDbCommand tCommand = this.mConnection.CreateCommand();
            OleDbDataAdapter tAdapter = new OleDbDataAdapter();
            DataTable tTable = new DataTable();

            // Returns only NodeID and Name, one row per root.
            tCommand.CommandText = "SELECT [NodeID],[Name] FROM [Nodes] WHERE [ParentID]=-1";
            tAdapter.SelectCommand = tCommand;
            tAdapter.Fill(tTable);
            tAdapter.Dispose();
            tCommand.Dispose();

            return tTable;
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public static Int32 GetNumber(Object iValue)
        {
            // A DBNull cell becomes 0; any other value must already be a boxed Int32, so a boxed
            // Int16 or Double makes the cast throw.
            if (Convert.IsDBNull(iValue) == true)
            {
                return 0;
            }
            else
            {
                return (Int32)iValue;
            }
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public static String GetString(Object iValue)
        {
            // A DBNull cell becomes an empty string; any other value must already be a string, or
            // the cast throws.
            if (Convert.IsDBNull(iValue) == true)
            {
                return "";
            }
            else
            {
                return (String)iValue;
            }
        }

        //------------------------------------------------------------------------------------------
        //------------------------------------------------------------------------------------------
        public void Dispose()
        {
            // After the connection is closed and disposed, every other method of this object
            // fails, because they all create commands on it.
            this.mConnection.Close();
            this.mConnection.Dispose();
        }
    }
}
