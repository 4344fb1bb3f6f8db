/*
 * Extension methods that walk upward from an element one step at a time. Each step takes the
 * visual parent and falls back to the logical parent of a FrameworkElement. GetParents yields that
 * chain lazily, without the starting element, and the other lookups filter it: by type for the
 * nearest or all matching ancestors, or by identity for IsAncestorOf.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Collections;

namespace SoltaRia.Controls
{
    public static class ParentOfTypeExtensions
    {
       
        internal static IEnumerable<T> GetAncestors<T>(this DependencyObject element) where T : class
        {
            return (from parent in element.GetParents() where parent is T select parent).OfType<T>();
        }

        /// <summary>
        /// When there is no visual parent, a FrameworkElement's logical Parent is used instead. Any
        /// other element type with no visual parent ends the walk here.
        /// </summary>
        private static DependencyObject GetParent(this DependencyObject element)
        {
            var parent = VisualTreeHelper.GetParent(element);
            if (parent == null)
            {
                var fe = element as FrameworkElement;
                if (fe != null) parent = fe.Parent;
            }
            return parent;
        }

        /// <summary>
        /// Like GetVisualParent, this delegates to ParentOfType, so it can also step through
        /// logical parents.
        /// </summary>
        internal static T GetParent<T>(this DependencyObject element) where T : FrameworkElement
        {
            return ParentOfType<T>(element);
        }

        public static IEnumerable<DependencyObject> GetParents(this DependencyObject element)
        {
            // Because this is an iterator, the null check runs when enumeration begins, not when
            // GetParents is called.
            if (element == null) throw new ArgumentNullException("element");

            while (true)
            {
                element = element.GetParent();
                if (element == null) yield break;
                yield return element;
            }
        }

        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            return ParentOfType<T>(element);
        }


        /// <summary>
        /// An element counts as an ancestor of itself. A null element or descendant gives false.
        /// </summary>
        public static bool IsAncestorOf(this DependencyObject element, DependencyObject descendant)
        {
            return element != null && descendant != null && (
               (descendant == element) || descendant.GetParents().Contains(element));
        }

        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element == null) return null;
           // The element itself is never tested, so calling this on a T returns its nearest T
           // ancestor, or null when the chain ends without one.
           return (from parent in element.GetParents() select parent).OfType<T>().FirstOrDefault();
        }
    }
}
