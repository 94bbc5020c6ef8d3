/*
 * Fixed counts, sizes and start offsets, kept as constants that callers compile in.
 */
namespace Tallavel.DCIP.Config.Conn
{
    public class DCIPConst
    {
        public  const short IWANUMBER = 64;
        public  const short STARTOFIWANUMBER = 0;

        public  const short DISPLAYSIZE = 16;
        public  const int STARTOFDISPLAYTEXT = 36864;

        public  const short ENTRYSIZE = 80;
        /// <summary>
        /// Each start from here on lies 400 past the one before, as 37520 - 37120 = 400.
        /// </summary>
        public  const int STARTOFENTRY_OFF = 37120;
        public  const int STARTOFENTRY_ON  = 37520;

        public  const int STARTOFOUTPUT_OFF = 37920;
        public  const int STARTOFOUTPUT_ON  = 38320;
    }
}
