/*
 * Takes a set-only list and exposes a selection with SelectionChanged.
 */
using System.Collections.Generic;

namespace AlraLio.Utility.Mvp {
    public interface IListManagerView<T> {
        event GenericEventHandler SelectionChanged;
        IList<T> List { set; }
        T Selection { get; }
    }
}
