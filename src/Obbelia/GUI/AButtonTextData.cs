/*
 * A text button that carries an arbitrary data object and raises signal_clickData with it when
 * clicked, so one handler can serve many buttons and tell them apart by their data.
 */
namespace Obbelia.GUI
{
    public class AButtonTextData : AButtonText 
    {
        public AButtonTextData(AFrame parent, string text, int left, int top, object data)
            : base(parent, text, left, top) 
        { 
            this.text = text;
            mData     = data;
        }

        public AButtonTextData(AFrame parent, string text, int left, int top)
            : this(parent, text, left, top, null)
        {
        }

        private object mData;
        public object data
        {
            get { return mData; }
            set { mData = value; }
        }

        //-------------------------------------------------------------------------
        public delegate void eventClickData(object data);
        public event eventClickData signal_clickData;

        //-------------------------------------------------------------------------
        protected override void onClick()
        {
            // onClick does not call the base handler, so only this event is raised; with no
            // subscribers a click does nothing.
            if (signal_clickData != null)
            {
                signal_clickData(mData);
            }
        }
    }
}
