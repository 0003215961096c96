namespace ELBETO.AsureID.Template
{
    /// <summary>
    /// Defines a basic interface for retrieving a delegate that defines the clip region of a card.
    /// </summary>
    public interface IDefinableClipPath
    {
        //Declared this delegate property as a property rather than expose
        //it as a method overload so that interface consumers can treat this
        //as an event.
        GraphicsPathDelegate DefineCardClipPath
        {
            // Exposed as a settable delegate rather than a method, so consumers can assign or
            // replace the clip definition like an event handler.
            get;
            set;
        }
    }
}
