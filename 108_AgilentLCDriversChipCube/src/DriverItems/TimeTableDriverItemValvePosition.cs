/*
 * Timetable items that set a valve position, with inner and outer variants supplying only their
 * ID, display name and descriptor name. OnInit builds a double-valued descriptor whose limits and
 * default come from the Position of LowerLimit, UpperLimit and FullDefault. GetValue exports the
 * entry's integer position through that descriptor. SetValue reads the value back and removes it
 * from the parameter dictionary. CreateElementValue supplies the default position for that
 * descriptor.
 */
using Agilent.DriverBase.DriverItems;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using System;
using System.Collections.Generic;

namespace Agilent.LCDrivers.ChipCube.DriverItems
{
   /// <summary>
   /// Represents a general position change to be used by e.g. valves
   /// </summary>
   public abstract class TimeTableDriverItemValvePosition<PositionType> : DriverBase.DriverItems.ComplexTimeTableEntry<ChipCubeConfig, ChipCubeMethod, PositionType>
      where PositionType : ChangeValvePosition
   {
      private AutomationItemArgumentDescriptorDouble m_valvePositionDescriptor;
      protected abstract string DescriptorName { get; }

      protected override void OnInit()
      {
         // The base class is set up first, and the descriptor is created next. GetValue, SetValue
         // and CreateElementValue all dereference it, so they depend on OnInit having run.
         base.OnInit();
         this.m_valvePositionDescriptor = new AutomationItemArgumentDescriptorDouble(
            this, this.ID,
            this.DescriptorName,
            string.Empty,
            this.LowerLimit.Position,
            this.UpperLimit.Position,
            this.FullDefault.Position);
         base.AddElement(this.m_valvePositionDescriptor);
      }

      protected override IAutomationItemResult GetValue(ComplexTimeTableEntryValue entryValue, PositionType timeTableEntry)
      {
         IAutomationItemResult result = base.GetValue(entryValue, timeTableEntry);
         entryValue.AddEntry(new AutomationItemValueDouble(this.m_valvePositionDescriptor.ID, timeTableEntry.Position));
         return result;
      }

      protected override IAutomationItemResult SetValue(PositionType timeTableEntry, Dictionary<string, IAutomationItemValue> paramDict, AutomationItemResultEnum rollbackSeverity)
      {
         IAutomationItemResult result = base.SetValue(timeTableEntry, paramDict, rollbackSeverity);
         // Convert.ToInt32 on a double rounds to the nearest integer, with ties going to the even
         // number: 2.5 becomes 2 and 3.5 becomes 4. A missing key throws KeyNotFoundException.
         timeTableEntry.Position = Convert.ToInt32(((IAutomationItemValueDouble)paramDict[this.m_valvePositionDescriptor.ID]).Value);
         // The consumed position value is taken out of the dictionary the caller passed in.
         paramDict.Remove(this.m_valvePositionDescriptor.ID);

         return result;
      }

      public override IAutomationItemValue CreateElementValue(string entryID)
      {
         if (entryID == this.m_valvePositionDescriptor.ID)
         {
            // A new value holds the full default position.
            return new AutomationItemValueDouble(this.m_valvePositionDescriptor.ID, this.FullDefault.Position);
         }
         // Any other element ID is handled by the base class.
         return base.CreateElementValue(entryID);
      }
   }

   /// <summary>
   /// Represents inner valve position change in timetable
   /// </summary>
   public sealed class TimeTableDriverItemInnerValvePosition : TimeTableDriverItemValvePosition<ChangeInnerValvePositionType>
   {
      public override string ID
      {
         get { return "InnerValvePosition"; }
      }
      public override string Name
      {
         get { return ChipCubeMethodResources.TT_ChangeInnerValvePositionType; }
      }

      protected override string DescriptorName
      {
         get
         {
            // Read once, in OnInit, as the name of the position descriptor.
            return ChipCubeMethodResources.Property_Timetable_TimetableEntry_InnerValvePosition;
         }
      }
   }

   /// <summary>
   /// Represents outer valve position change in timetable
   /// </summary>
   public sealed class TimeTableDriverItemOuterValvePosition : TimeTableDriverItemValvePosition<ChangeOuterValvePositionType>
   {
      public override string ID
      {
         get { return "OuterValvePosition"; }
      }
      public override string Name
      {
         get { return ChipCubeMethodResources.TT_ChangeOuterValvePositionType; }
      }

      protected override string DescriptorName
      {
         get
         {
            // Read once, in OnInit, as the name of the position descriptor.
            return ChipCubeMethodResources.Property_Timetable_TimetableEntry_OuterValvePosition;
         }
      }
   }
}
