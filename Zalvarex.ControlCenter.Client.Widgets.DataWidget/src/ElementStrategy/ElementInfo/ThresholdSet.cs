/*
 * Holds a named group of threshold items and the comparison operator that applies to them, and
 * turns those items into ranges for a gauge. The copy constructor builds a new list holding a new
 * ThresholdSetItem made from each source item, so adding to or removing from the copy's list
 * leaves the source's list as it was. ConvertValues reads each item's severity brush, name, Start
 * and End, and divides the bounds by the unit divisor, except for open-ended bounds.
 */
using System;
using System.Collections.Generic;
using Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.Elements;

namespace Zalvarex.ControlCenter.Client.Widgets.DataWidget.ElementStrategy.ElementInfo
{
   public class ThresholdSet
   {
      private List<ThresholdSetItem> _items = new List<ThresholdSetItem>();
      private NMDB.OPERATOR _thresholdSetOperator;
      private string _name = string.Empty;

      public NMDB.OPERATOR ThresholdSetOperator
      {
         get
         {
            return _thresholdSetOperator;
         }
         set
         {
            _thresholdSetOperator = value;
         }
      }

      public List<ThresholdSetItem> Items
      {
         get
         {
            return _items;
         }
         set
         {
            _items = value;
         }
      }

      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      public ThresholdSet()
      {
      }

      public ThresholdSet(ThresholdSet previousThresholdSet)
      {
         _thresholdSetOperator = previousThresholdSet._thresholdSetOperator;
         _items = new List<ThresholdSetItem>();

         foreach (ThresholdSetItem item in previousThresholdSet.Items)
         {
            _items.Add( new ThresholdSetItem( item ) );
         }
      }

      ///<summary>
      /// Converts thresholdSet to a list of ranges for gauge
      ///</summary>
      ///<param name="unitDivisor">Unit divisor: 1024 for bytes, 1 for units other than bytes.</param>
      ///<returns>List of ranges for gauge.</returns>
      internal static List<Range> ConvertValues(
 ThresholdSet thresholdSet, int unitDivisor)
      {
         List<Range> convertedValues = new List<Range>();

         foreach (ThresholdSetItem item in thresholdSet.Items)
         {
            Range convertedRange = new Range();

            convertedRange.ColorBrush = item.ItemSeverity.Background;
            convertedRange.Name = item.Name;


            // double.MinValue and double.MaxValue mark open ends set by the range calculation, so
            // they are kept as they are and only the finite bound is divided. With unitDivisor
            // 1024, an item from double.MinValue to 2048 becomes double.MinValue to 2.
            if (item.Start == double.MinValue)
            {
               convertedRange.Start = item.Start;
               convertedRange.End = item.End / unitDivisor;
            }
            else if (item.End == double.MaxValue)
            {
               convertedRange.Start = item.Start / unitDivisor;
               convertedRange.End = item.End;
            }
            else
            {
               // Both bounds are finite here. An item from 1024 to 4096 becomes 1 to 4 with
               // divisor 1024, and passes through unchanged with divisor 1.
               convertedRange.Start = item.Start / unitDivisor;
               convertedRange.End = item.End / unitDivisor;
            }

            convertedValues.Add( convertedRange );
         }

         return convertedValues;
      }
   }
}
