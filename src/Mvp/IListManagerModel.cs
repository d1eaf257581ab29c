/*
 * Holds a list and its selected item, with ListUpdated and SelectionChanged events alongside them.
 */
using System.Collections.Generic;

namespace AlraLio.Utility.Mvp {
    public interface IListManagerModel<T> {
        event GenericEventHandler ListUpdated;
        event GenericEventHandler SelectionChanged;
        IList<T> List { get; set; }
        T Selection { get; set; }
        bool Contains(T item);
    }
}
