/*
 * Mirrors the chip tag data of a chip cube status into WPF dependency properties that a view can
 * bind to. SetConfiguration sets tag visibility from ChipTagSpecified, subscribes to change events
 * on both the status and its ChipTag business object, then copies all tag values once through
 * SetInitialValues. After that, status_PropertyChanged and TagInfo_PropertyChanged update only the
 * property a notification names. Counts, pressure and times are shown as invariant-culture text,
 * and the pressure gets a bar unit appended. Because these are dependency properties, every
 * setter, including those in the handlers, must run on the thread that created this object.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using Agilent.DriverBase.DriverBaseBO;
using Agilent.LCDrivers.ChipCube.BusinessObjects;
using Convert = System.Convert;

namespace Agilent.LCDrivers.Dashboard.ChipCube
{
  internal class ChipTagViewModel : DependencyObject
  {
    /// <summary>
    /// Defaults to Collapsed, so the tag area stays hidden until SetConfiguration reads
    /// ChipTagSpecified.
    /// </summary>
    public static readonly DependencyProperty TagVisibilityProperty =
      DependencyProperty.Register("TagVisibility", typeof(Visibility), typeof(ChipTagViewModel),
        new UIPropertyMetadata(Visibility.Collapsed));
    public Visibility TagVisibility
    {
      get { return (Visibility)GetValue(TagVisibilityProperty); }
      set { SetValue(TagVisibilityProperty, value); }
    }


    /// <summary>
    /// This and the other text properties below start as an empty string and keep it until
    /// SetInitialValues or a matching tag notification writes a value.
    /// </summary>
    public static readonly DependencyProperty ChipIdProperty =
      DependencyProperty.Register("ChipId", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string ChipId
    {
      get
      {
        return (string)GetValue(ChipIdProperty);
      }
      set
      {
        SetValue(ChipIdProperty, value);
      }
    }


    public static readonly DependencyProperty SerialNumberProperty =
      DependencyProperty.Register("SerialNumber", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string SerialNumber
    {
      get
      {
        return (string)GetValue(SerialNumberProperty);
      }
      set
      {
        SetValue(SerialNumberProperty, value);
      }
    }


    public static readonly DependencyProperty RevisionProperty =
      DependencyProperty.Register("Revision", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string Revision
    {
      get
      {
        return (string)GetValue(RevisionProperty);
      }
      set
      {
        SetValue(RevisionProperty, value);
      }
    }


    /// <summary>
    /// Unlike the counts below, the application key stays an int and is copied without conversion;
    /// its default is 0.
    /// </summary>
    public static readonly DependencyProperty ApplicationKeyProperty =
      DependencyProperty.Register("ApplicationKey", typeof(int), typeof(ChipTagViewModel),
        new UIPropertyMetadata(0));
    public int ApplicationKey
    {
      get
      {
        return (int)GetValue(ApplicationKeyProperty);
      }
      set
      {
        SetValue(ApplicationKeyProperty, value);
      }
    }


    /// <summary>
    /// Holds the tip count as text, produced by the same Convert.ToString call in SetInitialValues
    /// and in TagInfo_PropertyChanged.
    /// </summary>
    public static readonly DependencyProperty NumberOfTipsProperty =
      DependencyProperty.Register("NumberOfTips", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string NumberOfTips
    {
      get
      {
        return (string)GetValue(NumberOfTipsProperty);
      }
      set
      {
        SetValue(NumberOfTipsProperty, value);
      }
    }


    public static readonly DependencyProperty NumberOfTrappingColumnsProperty =
      DependencyProperty.Register("NumberOfTrappingColumns", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string NumberOfTrappingColumns
    {
      get
      {
        return (string)GetValue(NumberOfTrappingColumnsProperty);
      }
      set
      {
        SetValue(NumberOfTrappingColumnsProperty, value);
      }
    }


    public static readonly DependencyProperty NumberOfAnalyticalColumnsProperty =
      DependencyProperty.Register("NumberOfAnalyticalColumns", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string NumberOfAnalyticalColumns
    {
      get
      {
        return (string)GetValue(NumberOfAnalyticalColumnsProperty);
      }
      set
      {
        SetValue(NumberOfAnalyticalColumnsProperty, value);
      }
    }
    
    
    /// <summary>
    /// Holds the pressure number followed by a space and the localized bar unit, e.g. a value of
    /// 350 becomes "350 " plus the BarUnit resource text.
    /// </summary>
    public static readonly DependencyProperty MaximumPressureProperty =
      DependencyProperty.Register("MaximumPressure", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string MaximumPressure
    {
      get
      {
        return (string)GetValue(MaximumPressureProperty);
      }
      set
      {
        SetValue(MaximumPressureProperty, value);
      }
    }

    public static readonly DependencyProperty CommentProperty =
      DependencyProperty.Register("Comment", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string Comment
    {
      get
      {
        return (string)GetValue(CommentProperty);
      }
      set
      {
        SetValue(CommentProperty, value);
      }
    }

    public static readonly DependencyProperty NumberOfInjectionsProperty =
      DependencyProperty.Register("NumberOfInjections", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string NumberOfInjections
    {
      get
      {
        return (string)GetValue(NumberOfInjectionsProperty);
      }
      set
      {
        SetValue(NumberOfInjectionsProperty, value);
      }
    }

    /// <summary>
    /// Holds the first load time as invariant-culture text, so its format does not follow the
    /// machine's regional settings.
    /// </summary>
    public static readonly DependencyProperty TimeOfFirstLoadProperty =
      DependencyProperty.Register("TimeOfFirstLoad", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string TimeOfFirstLoad
    {
      get
      {
        return (string)GetValue(TimeOfFirstLoadProperty);
      }
      set
      {
        SetValue(TimeOfFirstLoadProperty, value);
      }
    }

    public static readonly DependencyProperty TimeOfLastLoadProperty =
      DependencyProperty.Register("TimeOfLastLoad", typeof(string), typeof(ChipTagViewModel),
        new UIPropertyMetadata(string.Empty));
    public string TimeOfLastLoad
    {
      get
      {
        return (string)GetValue(TimeOfLastLoadProperty);
      }
      set
      {
        SetValue(TimeOfLastLoadProperty, value);
      }
    }

    /// <summary>
    /// Needs a status that is a BusinessObject with a non-null ChipTag that is also a
    /// BusinessObject; otherwise the casts or the event access throw. Removing each handler before
    /// adding it keeps a single subscription when this is called again for the same objects,
    /// because delegates built from the same method and instance compare equal and removing an
    /// absent handler does nothing.
    /// </summary>
    internal void SetConfiguration(ChipCubeStatus status)
    {
      if (status.ChipTagSpecified)
      {
        TagVisibility = Visibility.Visible;
      }
      else
      {
        TagVisibility = Visibility.Collapsed;
      }

      ((BusinessObject)status).PropertyChanged -= new PropertyChangedEventHandler(status_PropertyChanged);
      ((BusinessObject)status).PropertyChanged += new PropertyChangedEventHandler(status_PropertyChanged);

      ((BusinessObject)status.ChipTag).PropertyChanged -= new PropertyChangedEventHandler(TagInfo_PropertyChanged);
      ((BusinessObject)status.ChipTag).PropertyChanged += new PropertyChangedEventHandler(TagInfo_PropertyChanged);

      // Copies the current values last, since the handlers only react to changes raised after they
      // were attached.
      SetInitialValues(status);
    }

    /// <summary>
    /// Only ChipTagSpecified is acted on; other property names, and senders that are not
    /// IChipCubeStatus, leave the view model unchanged.
    /// </summary>
    private void status_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      IChipCubeStatus status = sender as IChipCubeStatus;
      if (status != null)
      {
        switch (e.PropertyName)
        {
          case "ChipTagSpecified":
            // Same rule as SetInitialValues, so a later toggle of ChipTagSpecified shows or hides
            // the tag without another SetConfiguration call.
            TagVisibility = status.ChipTagSpecified ? Visibility.Visible : Visibility.Collapsed;
            break;
        }
      }
    }

    /// <summary>
    /// Each case refreshes just the one property named in the notification, using the same
    /// conversion as SetInitialValues, so a formatting change must be made in both places. Unknown
    /// names and senders that are not IChipTagType are ignored.
    /// </summary>
    private void TagInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      IChipTagType chipTagData = sender as IChipTagType;
      if (chipTagData != null)
      {
        switch (e.PropertyName)
        {
          case "ChipId":
            ChipId = chipTagData.ChipId;
            break;
          case "SerialNumber":
            SerialNumber = chipTagData.SerialNumber;
            break;
          case "Revision":
            Revision = chipTagData.Revision;
            break;
          case "ApplicationKey":
            ApplicationKey = chipTagData.ApplicationKey;
            break;
          case "NumberOfTips":
            // Invariant culture keeps the text independent of the machine's regional settings.
            NumberOfTips = Convert.ToString(chipTagData.NumberOfTips, CultureInfo.InvariantCulture);
            break;
          case "NumberOfTrappingColumns":
            NumberOfTrappingColumns = Convert.ToString(chipTagData.NumberOfTrappingColumns, CultureInfo.InvariantCulture);
            break;
          case "NumberOfAnalyticalColumns":
            NumberOfAnalyticalColumns = Convert.ToString(chipTagData.NumberOfAnalyticalColumns, CultureInfo.InvariantCulture);
            break;
          case "MaximumPressure":
            // Rebuilds the whole text including the unit, matching SetInitialValues, so the unit
            // is never appended twice.
            MaximumPressure = Convert.ToString(chipTagData.MaximumPressure, CultureInfo.InvariantCulture) + " " + Properties.Resources.BarUnit;
            break;
          case "Comment":
            Comment = chipTagData.Comment;
            break;
          case "NumberOfInjections":
            NumberOfInjections = Convert.ToString(chipTagData.NumberOfInjections, CultureInfo.InvariantCulture);
            break;
          case "TimeOfFirstLoad":
            TimeOfFirstLoad = Convert.ToString(chipTagData.TimeOfFirstLoad, CultureInfo.InvariantCulture);
            break;
          case "TimeOfLastLoad":
            TimeOfLastLoad = Convert.ToString(chipTagData.TimeOfLastLoad, CultureInfo.InvariantCulture);
            break;
        }
      }
    }

    /// <summary>
    /// Copies every tag field whatever ChipTagSpecified says, so the values are already current
    /// when the tag becomes visible.
    /// </summary>
    private void SetInitialValues(IChipCubeStatus status)
    {
      IChipTagType chipTagData = status.ChipTag;

      TagVisibility = status.ChipTagSpecified ? Visibility.Visible : Visibility.Collapsed;
      ChipId = chipTagData.ChipId;
      SerialNumber = chipTagData.SerialNumber;
      Revision = chipTagData.Revision;
      ApplicationKey = chipTagData.ApplicationKey;
      NumberOfTips = Convert.ToString(chipTagData.NumberOfTips, CultureInfo.InvariantCulture);
      NumberOfTrappingColumns = Convert.ToString(chipTagData.NumberOfTrappingColumns, CultureInfo.InvariantCulture);
      NumberOfAnalyticalColumns = Convert.ToString(chipTagData.NumberOfAnalyticalColumns, CultureInfo.InvariantCulture);
      MaximumPressure = Convert.ToString(chipTagData.MaximumPressure, CultureInfo.InvariantCulture) + " " + Properties.Resources.BarUnit;
      Comment = chipTagData.Comment;
      NumberOfInjections = Convert.ToString(chipTagData.NumberOfInjections, CultureInfo.InvariantCulture);
      TimeOfFirstLoad = Convert.ToString(chipTagData.TimeOfFirstLoad, CultureInfo.InvariantCulture);
      TimeOfLastLoad = Convert.ToString(chipTagData.TimeOfLastLoad, CultureInfo.InvariantCulture);
    }
  }
}
