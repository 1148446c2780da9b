// Stand-in for the LC driver framework's list copy helper (outside code): copies lists of business
// objects between objects and to and from lists of XML data classes.
using System;
using System.Collections.Generic;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.DriverBase.DriverLibrary
{
    public static class ListHelper
    {
        /// <summary>Makes the target hold copies of the source items (the items themselves where a type has no plain constructor).</summary>
        public static void Copy<T>(IList<T> target, IList<T> source) where T : BusinessObject
        {
            target.Clear();
            if (source == null)
                return;
            foreach (var item in source)
            {
                T copy = item;
                if (item != null && item.GetType().GetConstructor(Type.EmptyTypes) != null)
                {
                    copy = (T)Activator.CreateInstance(item.GetType());
                    copy.CopyFrom(item);
                }
                target.Add(copy);
            }
        }

        public static void CopyFrom<T>(IList<T> target, IList<T> source, Func<Type, int, T> creator) where T : BusinessObject
        {
            target.Clear();
            if (source == null)
                return;
            for (int i = 0; i < source.Count; i++)
            {
                var item = creator(source[i].GetType(), i);
                item.CopyFrom(source[i]);
                target.Add(item);
            }
        }

        public static void CopyFromSerializer<T, TSer>(IList<T> target, IList<TSer> source, Func<Type, int, T> creator) where T : BusinessObject
        {
            target.Clear();
            if (source == null)
                return;
            for (int i = 0; i < source.Count; i++)
            {
                var item = creator(source[i].GetType(), i);
                item.CopyFromSerializer(source[i]);
                target.Add(item);
            }
        }

        public static void CopyFromSerializer<T, TSer>(IList<T> target, IList<TSer> source, Func<TSer, int, T> creator) where T : BusinessObject
        {
            target.Clear();
            if (source == null)
                return;
            for (int i = 0; i < source.Count; i++)
            {
                var item = creator(source[i], i);
                item.CopyFromSerializer(source[i]);
                target.Add(item);
            }
        }

        /// <summary>The XML data of the items; null when the list is not to be written.</summary>
        public static List<TSer> CopyToSerializer<T, TSer>(IList<T> source, bool asScalarArray) where T : BusinessObject where TSer : class
        {
            if (!asScalarArray || source == null)
                return null;
            var result = new List<TSer>();
            foreach (var item in source)
                result.Add((TSer)item.CopyToSerializer());
            return result;
        }
    }
}
