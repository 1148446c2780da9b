using System;
using System.Diagnostics;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    /// <summary>
    /// A Modification  collection class based on the <c>CollectionBase</c> class.
    /// </summary>
    public class ModificationCollection : System.Collections.CollectionBase
    {
		/// <summary>
		/// Gets a clone of this instance
		/// </summary>
		/// <returns></returns>
		public ModificationCollection Clone()
		{
			// Deep copy: each element is cloned, so editing a clone's modifications never changes
			// this collection.
			ModificationCollection clone = new ModificationCollection();
			// A null entry would throw here, since Add does not reject null.
			foreach(Modification obj in this)
			{
				clone.Add(obj.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Checks if the specified object is equal to this instance.
		/// </summary>
		/// <param name="other">The object to compare with this instance.</param>
		/// <returns>True if the specified object is equal to this one; false otherwise.</returns>
		public override bool Equals(object other)
		{
			if (other == null)
			{
				return false;
			}
			
			// A non-collection object turns into null here, and the typed overload then returns
			// false.
			ModificationCollection variableModifications = other as ModificationCollection;
			return Equals(variableModifications);
		}

		/// <summary>
		/// Checks if the specified <paramref name="other"/> ModificationCollection is equal to this instance.
		/// </summary>
		/// <param name="other">The modification collection to compare with this instance.</param>
		/// <returns><b>True</b> if the specified <paramref name="other"/> ModificationCollection is equal to this one; <b>false</b> otherwise.</returns>
		public bool Equals(ModificationCollection other)
		{
			if (other == null)
			{
				return false;
			}

			// Different counts are never equal, which also skips the element loop.
			if (List.Count != other.List.Count)
			{
				return false;
			}

			// Order matters: the same modifications in another order compare as unequal.
			for (int i = 0; i < List.Count; i++)
			{
				// This calls Modification.Equals, which is not overridden in Modification, so it
				// compares references. Two clones with identical fields count as different.
				if(((Modification)List[i]).Equals((Modification)other.List[i]) == false)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the base identity hash. Two collections that Equals reports as equal can still
		/// get different hashes.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

        /// <summary>
        /// Adds a ModificationCollection class instance to the collection.
        /// </summary>
        /// <param name="objSeqModification">ModificationCollection class</param>
        public void Add(Modification objSeqModification)
        {
            List.Add(objSeqModification);
        }

		/// <summary>
        /// Removes an item at the specified index.
		/// Deprecated by RemoveAtIndex
        /// </summary>
        /// <param name="index"></param>
        public void Remove(int index)
        {
            // Check to see if there is anything at the specified index.
            if (index > Count - 1 || index < 0)
            {
				// In a release build an out-of-range index is ignored and nothing is removed.
				Debug.Assert( false );
            }
            else
            {
                List.RemoveAt(index);
            }
        }

        /// <summary>
        /// Removes an item at the specified index.
        /// </summary>
        /// <param name="index"></param>
        public void RemoveAtIndex(int index)
        {
            // Check to see if there is anything at the specified index.
            if (index > Count - 1 || index < 0)
            {
                // Same range check as Remove(int). Valid indexes are 0 to Count-1. An empty
                // collection removes nothing.
                Debug.Assert(false, "Index is not valid!");
            }
            else
            {
                List.RemoveAt(index);
            }
        }

		/// <summary>
		/// Gets or sets Modification
		/// </summary>
		public Modification this[int Index]
		{
			get
			{
				return (Modification)List[Index];
			}
			set
			{
				// No range check here, so a bad index throws from the underlying list.
				List[Index]= value;
			}
		}

        /// <summary>
		/// Inserts an element into the ModificationCollection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which objModification should be inserted.</param>
        /// <param name="objModification">The Modification to insert.</param>
        public void Insert(int index, Modification objModification)
        {
            // Check that the index is a valid insert position.
            if (index > Count || index < 0)
            {
                Debug.Assert(false, "Index is not valid!");
            }
            else
            {
                List.Insert(index, objModification);
            }
        }

		/// <summary>
		/// Determinates whether a Modification is in the ModificationCollection.
		/// </summary>
		/// <param name="objSeqModification">The ModificationCollection to locate in the ModificationCollection.</param>
		/// <returns></returns>
		public bool Contains(Modification objSeqModification)
		{
			// This matches by field value on name, specificity, gain and loss formulas, and
			// ignores masses and type. IndexOf and Remove use reference Equals instead, so
			// Contains can be true while IndexOf returns -1.
			bool result = false;
			foreach(Modification sequenceModification in this)
			{
				// The string == operator compares values, so null equals null. A null argument
				// throws on member access.
				if(sequenceModification.ModificationName         == objSeqModification.ModificationName  &&
				   sequenceModification.ModificationSpecificity  == objSeqModification.ModificationSpecificity &&
				   sequenceModification.ModificationGainFormula == objSeqModification.ModificationGainFormula  &&
				   sequenceModification.ModificationLossFormula == objSeqModification.ModificationLossFormula  )
				{
					result = true;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Searches for the specified Modification and returns the zero-based index of 
		/// the first occurrence within the entire ModificationCollection.
		/// </summary>
		/// <param name="objSeqModification">The ModificationCollection to locate in the ModificationCollection.</param>
		/// <returns></returns>
		public int IndexOf(Modification objSeqModification)
		{
			return List.IndexOf(objSeqModification);
		}
 
		/// <summary>
		/// Removes the first occurrence of a specific Modification from the ModificationCollection.
		/// </summary>
		/// <param name="objModification">The Modification to remove from the ModificationCollection</param>
		public void Remove(Modification objModification)
		{
			// Removes the first item that is the same reference, because Modification does not
			// override Equals. A value-equal copy is left in place.
			List.Remove(objModification);
		}        
	}
}
