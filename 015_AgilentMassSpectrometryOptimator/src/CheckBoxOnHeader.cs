/*
 * Draws a check box inside selected UltraGrid column headers and keeps it in step with that
 * column's bool or CheckState cells. The grid calls AfterCreateChildElements as a creation filter
 * whenever it builds an element. For a registered header it places one CheckBoxUIElement, sets its
 * state from the editable rows and hooks its click. A click raises CheckBoxClicked, and the
 * handler wired in the constructor stores the new state and writes it into every editable cell of
 * the column. Headers must be registered with AddCheckBoxToHeader before the grid draws them; the
 * dictionary is the state these paths share.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Agilent.MassSpectrometry.Optimator.Shared
{
	/// <summary>
	/// CheckBoxOnHeader class.
	/// This class is used to add checkbox in the column header of UltraGrid.
	/// This filter class implements generic IUIElementCreationFilter interface.
	/// </summary>
	public class CheckBoxOnHeader : IUIElementCreationFilter
	{
		/// <summary>
		/// Signature for CheckBoxClicked; the event args carry the clicked header, the check box's
		/// state after the click and the rows of that header's band.
		/// </summary>
		public delegate void HeaderCheckBoxClickedHandler(Object sender, HeaderCheckBoxEventArgs e);
		/// <summary>
		/// The constructor subscribes HeaderCheckBoxClickedEvent first, so outside subscribers run
		/// after the column cells have already been rewritten.
		/// </summary>
		public event HeaderCheckBoxClickedHandler CheckBoxClicked;


		/// <summary>
		/// Registered headers mapped to the last state set or clicked for them; only headers found
		/// here get a check box in AfterCreateChildElements.
		/// </summary>
		Dictionary<ColumnHeader, CheckState> m_checkBoxUIElementList;
		public CheckBoxOnHeader()
		{
			try
			{
				m_checkBoxUIElementList = new Dictionary<ColumnHeader, CheckState>();
				// Wiring the internal handler here makes every click update the cells even when no
				// one else subscribes.
				this.CheckBoxClicked += new HeaderCheckBoxClickedHandler(HeaderCheckBoxClickedEvent);
			}
			catch (Exception ex)
			{
                Console.WriteLine("Exception in CheckBoxOnHeader::CheckBoxOnHeader(): " + ex.Message);
				throw;
			}
			
		}
		/// <summary>
		/// A header already registered keeps its stored state, so a repeat call with a different
		/// checkState changes nothing.
		/// </summary>
		public void AddCheckBoxToHeader(ColumnHeader header, CheckState checkState)
		{
			try
			{
				if(! m_checkBoxUIElementList.ContainsKey(header))
				{
					m_checkBoxUIElementList.Add(header,checkState);
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception in CheckBoxOnHeader::AddCheckboxToHeader(): " + ex.Message);
				throw;
			}

		}
		/// <summary>
		/// After clearing, later header builds find no key and add no check box.
		/// </summary>
		public void RemoveAllCheckBoxesInHeader()
		{
			if (m_checkBoxUIElementList != null)
			{
                m_checkBoxUIElementList.Clear();
			}
		}

		/// <summary>
		/// Returns false for an unregistered header or when any step throws, for example when the
		/// header has no UI element yet; in that case the stored state has already been changed.
		/// </summary>
		public bool SetCheckState(ColumnHeader header, CheckState checkState)
		{
			try
			{
				if (m_checkBoxUIElementList.ContainsKey(header))
				{
					m_checkBoxUIElementList[header] = checkState;
					// The drawn element is looked up each time rather than kept, since the grid
					// may rebuild header elements.
					CheckBoxUIElement checkBoxUIElement = (CheckBoxUIElement)header.GetUIElement().GetDescendant(typeof(CheckBoxUIElement));
					checkBoxUIElement.CheckState = checkState;

					return true;
				}
				return false;
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception in CheckBoxOnHeader::SetCheckState(): " + ex.Message);		
				return false;
			}
		}

		//This function is to handle header checkbox click
		private void HeaderCheckBoxClickedEvent(Object sender, HeaderCheckBoxEventArgs e)
		{
			try
			{
				// Clicks on headers that are not registered change nothing.
				if (m_checkBoxUIElementList.ContainsKey(e.Header))
				{
					m_checkBoxUIElementList[e.Header] = e.CurrentCheckState;

					//Step 1, update value for each cell in the column
					if (e.Header.Column.DataType == typeof(bool))
					{
						foreach (UltraGridRow row in e.Rows)
						{
							// NoEdit rows keep their value, the same rows AfterCreateChildElements
							// skips when it works out the header state.
							if (row.Activation != Activation.NoEdit)
							{
								// Indeterminate is written as false, the same as Unchecked.
								row.Cells[e.Header.Column.Index].Value = (e.CurrentCheckState == CheckState.Checked) ? true : false;
							}
						}
					}
					else if (e.Header.Column.DataType == typeof(CheckState))
					{
						foreach (UltraGridRow row in e.Rows)
						{
							if (row.Activation != Activation.NoEdit)
							{
								// A click that ends in Indeterminate writes Unchecked into the
								// cells.
								if (e.CurrentCheckState == CheckState.Checked)
								{
									row.Cells[e.Header.Column.Index].Value = CheckState.Checked;
								}
                                else
								{
									row.Cells[e.Header.Column.Index].Value = CheckState.Unchecked;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception in CheckBoxOnHeader::HeaderCheckBoxClickedEvent(): " + ex.Message);	
			}
		}

		//CheckBoxUIElemenClick event
		private void CheckBoxUIElementClick(object sender, UIElementEventArgs e)
		{
			try
			{
				// The clicked element is the check box; its HeaderUIElement ancestor supplies both
				// the ColumnHeader and the RowsCollection used for the event.
				CheckBoxUIElement checkBoxUIElement = (CheckBoxUIElement)e.Element;
				ColumnHeader header = (ColumnHeader)((HeaderUIElement)checkBoxUIElement.GetAncestor(typeof(HeaderUIElement))).GetContext(typeof(ColumnHeader));
				// Any value held earlier in the header's Tag is replaced by the clicked state.
				header.Tag = checkBoxUIElement.CheckState;

				HeaderUIElement headerUIElement = (HeaderUIElement)checkBoxUIElement.GetAncestor(typeof(HeaderUIElement));
				RowsCollection rows = (headerUIElement.GetContext(typeof (RowsCollection)) as RowsCollection);

				if (CheckBoxClicked != null)
				{
					CheckBoxClicked(this, new HeaderCheckBoxEventArgs(header, checkBoxUIElement.CheckState,rows));	
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Exception in CheckBoxOnHeader::CheckBoxUIElementClick(): " + ex.Message);
			}


		}
		// This function is called before PopulateChildElements of the ui element is called. 
		public bool BeforeCreateChildElements(UIElement parent)
		{
			// Returning false lets the grid build the header's usual children first, so the check
			// box is added on top of them afterwards.
			return false;
		}

		// This function is called after PopulateChildElements of the ui element is called. 
		public void AfterCreateChildElements(UIElement parent)
		{
			try
			{
				// Runs for every element the grid creates; anything that is not a header of a
				// registered column is left untouched.
				HeaderUIElement headerUIElement = parent as HeaderUIElement;
				// if the parent is 'HeaderUIElement'
				if (headerUIElement != null)
				{
					// Add the Checkbox for the columns to be hosted
					if (m_checkBoxUIElementList.ContainsKey(headerUIElement.Header.Column.Header))
					{
						HeaderBase columnHeader = headerUIElement.Header;
						// A check box already under this header is reused, so each header holds at
						// most one.
						CheckBoxUIElement checkBoxUIElement = (CheckBoxUIElement)parent.GetDescendant(typeof(CheckBoxUIElement));

                        //We only need to add one CheckBox, other being hidden
						if (checkBoxUIElement == null)
						{
							checkBoxUIElement = new CheckBoxUIElement(parent);					
						}
                        
						HeaderUIElement headerUIElementParent = (HeaderUIElement)checkBoxUIElement.GetAncestor(typeof(HeaderUIElement));
						RowsCollection rows = (headerUIElementParent.GetContext(typeof (RowsCollection)) as RowsCollection);

						// Both flags start true and each editable row clears one of them; with no
						// editable rows both stay true, and the result is Unchecked because the
						// AllDeselected test runs last.
						bool AllSelected = true;
						bool AllDeselected = true;

						CheckState chkStateRetVal = CheckState.Unchecked;

						//Check each row to determine header state
						if (columnHeader.Column.DataType == typeof(bool))
						{
							// The scan stops once both flags are false, since the result is then
							// Indeterminate whatever the remaining rows hold.
							for (int index = rows.Count - 1; index >= 0; index--)
							{
								if (rows[index].Activation != Activation.NoEdit)
								{
									// Compares the displayed text with "True", so an empty or null
									// cell counts as not checked.
									if (rows[index].Cells[columnHeader.Column.Key].Text == true.ToString())
									{
										AllDeselected = false;
									}
									else
									{
										AllSelected = false;
									}

									if (!AllSelected && !AllDeselected)
									{
										break;
									}
								}
							}
						}
						else if (columnHeader.Column.DataType == typeof(CheckState))
						{
							for (int index = rows.Count - 1; index >= 0; index--)
							{
								if (rows[index].Activation != Activation.NoEdit)
								{
									// A cell holding Indeterminate counts as not checked here.
									if (rows[index].Cells[columnHeader.Column.Key].Value.ToString() == CheckState.Checked.ToString())
									{
										AllDeselected = false;
									}
									else
									{
										AllSelected = false;
									}

									if (!AllSelected && !AllDeselected)
									{
										break;
									}
								}
							}
						}			
						
			

						// Order matters: with no editable rows the later AllDeselected test
						// overrides AllSelected and gives Unchecked.
						if (!AllSelected && !AllDeselected)
						{
							chkStateRetVal = CheckState.Indeterminate;
						}

						if (AllSelected)
						{
							chkStateRetVal = CheckState.Checked;
						}

						if (AllDeselected)
						{
							chkStateRetVal = CheckState.Unchecked;
						}

						checkBoxUIElement.CheckState = chkStateRetVal;


						// add theElementClick event handler
						checkBoxUIElement.ElementClick -= new UIElementEventHandler(this.CheckBoxUIElementClick);
						// The removal just before makes sure a reused element carries the handler
						// once, so one click raises one event.
						checkBoxUIElement.ElementClick += new UIElementEventHandler(this.CheckBoxUIElementClick);

						parent.ChildElements.Add(checkBoxUIElement);
						
						// Worked x offset with column width 100 and check width 13: the first
						// visible column with a row selector gets (100-13)/2 plus the selector
						// width, any other gets 100/2 - 13 + 6 = 43.
						int columnWidth = columnHeader.Column.Width;
						int x = 0;
						if ((columnHeader.Column.Band.RowSelectorWidthResolved > 0) && (columnHeader.Column.Header.VisiblePosition == 0))
						{
							x = ((columnWidth - checkBoxUIElement.CheckSize.Width) /2) + columnHeader.Column.Band.RowSelectorWidthResolved;
						}
						else
						{
							x = ((columnWidth / 2) - checkBoxUIElement.CheckSize.Width+6);
						}

						// Vertically centred in the header: a header 24 high and a check 13 high
						// gives Y + 5 after integer division.
						checkBoxUIElement.Rect = new Rectangle(
							(parent.Rect.X + x),
							(parent.Rect.Y + ((parent.Rect.Height - checkBoxUIElement.CheckSize.Height) / 2)),
							checkBoxUIElement.CheckSize.Width,
							checkBoxUIElement.CheckSize.Height
							);
					}

				}
			}
			catch (Exception) { }
		}
	}
}
