namespace Tallavel.SIM.Config.Conn.Interfaces
{
    /// <summary>
    /// Configuration screen operations for filling and reading the list and text displays.
    /// </summary>
    public interface ISIMConfig
    {
        void SetListView(SIMGateway _simcol);
        bool SetTextBox(string _text, string _text_1);
        void setMessageText();
        void ucDeleteAll();
        SIMGateway UpdateListView();
        SIMGateway giveActData();
    }
}
