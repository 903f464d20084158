/*
 * Defines Complex, the base for objects that ReceiveMsg.ReceiveObj builds by reflection and fills
 * through Read, and ScoreInfo, one such object. Read must take fields in exactly the order the
 * server writes them.
 */
namespace ConsoleApplication1
{
    public abstract class Complex
    {
        public abstract void Read(ReceiveMsg rm);

        public virtual void Write(Message msg)
        {
        }

        public virtual int TypeId()
        {
            return 1;
        }
    }

    public class ScoreInfo : Complex
    {
        public string name;
        public int score;
		private System.Collections.Generic.List<string> list;
		private ScoreInfo si;

        public ScoreInfo()
        {
        }

        public override void Read(ReceiveMsg rm)
        {
			name = rm.ReceiveString();
			score = rm.ReceiveInt();
            list = (System.Collections.Generic.List<string>)rm.ReceiveList(typeof(string));
            // The nested ScoreInfo goes through ReceiveObj, which reads a presence flag first and
            // returns null when the flag is false; that is where the recursion stops.
            si=(ScoreInfo)rm.ReceiveObj(typeof(ScoreInfo));
        }
    }
}
