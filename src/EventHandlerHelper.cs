/*
 * Attaches and detaches delegates to events on any object chosen by name, using reflection on the
 * runtime type of the wrapped view. Setting View also caches that type, so both AddHandler and
 * RemoveHandler always look up events on the current view's actual class.
 */
namespace AlraLio.Utility
{
    using System;

    /// <summary>
    /// Populated version of the IEventHandlerHelper, allows setting of the View property.
    /// </summary>
    public class EventHandlerHelper : IEventHandlerHelper
    {
        #region Private Data Members

        private object m_View;
        private Type m_ViewType;

        #endregion Private Data Members

        #region Constructors

        public EventHandlerHelper(object view)
        {
            View = view;
        }

        #endregion Constructors

        #region Public Members

        public virtual void AddHandler(string eventName, Delegate theDelegate)
        {
            // GetEvent returns null for an unknown event name, so a misspelled name ends in a
            // NullReferenceException here.
            m_ViewType.GetEvent(eventName).AddEventHandler(m_View, theDelegate);
        }

        public virtual void RemoveHandler(string eventName, Delegate theDelegate)
        {
            m_ViewType.GetEvent(eventName).RemoveEventHandler(m_View, theDelegate);
        }

        public object View
        {
            get
            {
                return m_View;
            }
            set
            {
                m_View = value;
                // A null view throws a NullReferenceException on this line, because GetType needs
                // an instance.
                m_ViewType = value.GetType();
            }
        }

        #endregion Public Members
    }
}
