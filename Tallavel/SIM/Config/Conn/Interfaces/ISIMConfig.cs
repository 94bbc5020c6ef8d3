/*
 * Declares what a configuration view offers: setting and clearing shown data, on/off texts, and
 * returning the current SIMGateway.
 */
namespace Tallavel.SIM.Config.Conn.Interfaces
{
    public interface ISIMConfig
    {
        void SetListView(SIMGateway _simcol);
        bool SetTextBox(string _textOn, string _textOff);
        void setMessageText();
        void ucDeleteAll();
        SIMGateway UpdateListView();
        SIMGateway giveActData();
    }
}
