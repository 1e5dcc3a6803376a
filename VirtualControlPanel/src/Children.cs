/*
 * Walks the WPF visual tree under an element through nested lazy iterators, so no list is built
 * and no child is read until the caller enumerates.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace VirtualControlPanel
{
    public static class Children
    {
        /// <summary>
        /// The visual children of an element, and theirs too when <c>recursive</c>, depth first
        /// </summary>
        public static IEnumerable<Visual> GetChildren(Visual visual, bool recursive)
        {
            // The child count is read again on every pass. A childless element yields nothing.
            // With recursion, each child and all of its descendants come before its next sibling.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); i++)
            {
                Visual child = (Visual)VisualTreeHelper.GetChild(visual, i);
                yield return child;

                if (recursive)
                {
                    foreach (Visual grandchild in GetChildren(child, true))
                    {
                        yield return grandchild;
                    }
                }
            }
        }
    }
}
