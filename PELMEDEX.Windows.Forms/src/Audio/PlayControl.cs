/*
 * Provides a media playback toolbar: play/pause, stop, rewind, fast-forward and mute picture
 * buttons, a volume slider, a speed selector and an optional close-connections link, all held in
 * one flow layout panel. The constructor builds the child controls, scales their images for the
 * current DPI, vertically centers them, and only then wires the click handlers. User actions come
 * back to the host only as argument-less events, and handler exceptions are discarded. The host
 * pushes state back through properties such as Playing, Mute, Volume and Speed. Mute keeps its own
 * flag and a remembered volume, so muting does not move the slider.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Linq;
using PELMEDEX.ResourcesCommon.Enumerated;

namespace PELMEDEX.Windows.Forms.Audio
{
  public class PlayControl : UserControl
  {
    #region events

    /// <summary>
    /// Play is raised for every play/pause click whether the button shows play or pause; the host
    /// tracks the real state and reports it back through Playing.
    /// </summary>
    public event EventHandler Play, Stop, Rewind, FastForward, VolumeChanged, SpeedChanged, CloseConnectionsClicked;

    #endregion

    #region constructors
    public PlayControl()
    {
      // InitializeComponent creates the buttons and layout panel, and InitializeComponentEx then
      // creates the tooltip and the close link; both must run before the SetToolTip calls below.
      InitializeComponent();
      InitializeComponentEx();

      toolTip.SetToolTip(playPause, AudioResources.PLAY);
      toolTip.SetToolTip(stop, AudioResources.STOP);
      toolTip.SetToolTip(rewind, AudioResources.REWIND);
      toolTip.SetToolTip(fastForward, AudioResources.FASTFORWARD);
      toolTip.SetToolTip(mute, AudioResources.MUTE);

      // Each image is scaled once here and cached in fields, so Playing and OnMute can swap images
      // later without scaling again.
      _highResolutionSettings = new HighResolutionSettings();
      _playDefaultImage = _highResolutionSettings.ScaleImage(AudioResources.Play_normal, ImageSize.Large);
      _playHoverImage = _highResolutionSettings.ScaleImage(AudioResources.Play_hover, ImageSize.Large);
      _playDisabledImage = _highResolutionSettings.ScaleImage(AudioResources.Play_disabled, ImageSize.Large);
      _pauseDefaultImage = _highResolutionSettings.ScaleImage(AudioResources.Pause_normal, ImageSize.Large);
      _pauseHoverImage = _highResolutionSettings.ScaleImage(AudioResources.Pause_hover, ImageSize.Large);
      _pauseDisabledImage = _highResolutionSettings.ScaleImage(AudioResources.Pause_disabled, ImageSize.Large);
      _muteOffDefaultImage = _highResolutionSettings.ScaleImage(AudioResources.Mute_Off, ImageSize.Small);
      _muteOffHoverImage = _highResolutionSettings.ScaleImage(AudioResources.Mute_Off_hover, ImageSize.Small);
      _muteOffDisabledImage = _highResolutionSettings.ScaleImage(AudioResources.Mute_Off_disabled, ImageSize.Small);
      _muteOnDefaultImage = _highResolutionSettings.ScaleImage(AudioResources.Mute_On, ImageSize.Small);
      _muteOnHoverImage = _highResolutionSettings.ScaleImage(AudioResources.Mute_On_hover, ImageSize.Small);
      _muteOnDisabledImage = _highResolutionSettings.ScaleImage(AudioResources.Mute_On_disabled, ImageSize.Small);

      playPause.Size = _highResolutionSettings.GetPreferedImageSize(ImageSize.Large);
      playPause.DefaultImage = _playDefaultImage;
      playPause.HoverImage = _playHoverImage;
      playPause.DisabledImage = _playDisabledImage;
      stop.Size = _highResolutionSettings.GetPreferedImageSize(ImageSize.Medium);
      stop.DefaultImage = _highResolutionSettings.ScaleImage(AudioResources.Stop_normal, ImageSize.Medium);
      stop.HoverImage = _highResolutionSettings.ScaleImage(AudioResources.Stop_hover, ImageSize.Medium);
      stop.DisabledImage = _highResolutionSettings.ScaleImage(AudioResources.Stop_disabled, ImageSize.Medium);
      rewind.Size = _highResolutionSettings.GetPreferedImageSize(ImageSize.Medium);
      rewind.DefaultImage = _highResolutionSettings.ScaleImage(AudioResources.Rewind_normal, ImageSize.Medium);
      rewind.HoverImage = _highResolutionSettings.ScaleImage(AudioResources.Rewind_hover, ImageSize.Medium);
      rewind.DisabledImage = _highResolutionSettings.ScaleImage(AudioResources.Rewind_disabled, ImageSize.Medium);
      fastForward.Size = _highResolutionSettings.GetPreferedImageSize(ImageSize.Medium);
      fastForward.DefaultImage = _highResolutionSettings.ScaleImage(AudioResources.FastForward_normal, ImageSize.Medium);
      fastForward.HoverImage = _highResolutionSettings.ScaleImage(AudioResources.FastForward_hover, ImageSize.Medium);
      fastForward.DisabledImage = _highResolutionSettings.ScaleImage(AudioResources.FastForward_disabled, ImageSize.Medium);
      mute.Size = _highResolutionSettings.GetPreferedImageSize(ImageSize.Small);
      mute.DefaultImage = _muteOffDefaultImage;
      mute.HoverImage = _muteOffHoverImage;
      mute.DisabledImage = _muteOffDisabledImage;

      // AutoSize is turned off first so that the explicitly scaled size is kept rather than
      // recomputed by the control.
      if (_highResolutionSettings.IsHighDpi)
      {
        speed.AutoSize = false;
        speed.Size = _highResolutionSettings.GetScaledSize(speed.Size);
        volumeSlider.AutoSize = false;
        volumeSlider.Size = _highResolutionSettings.GetScaledSize(volumeSlider.Size);
      }

      // Center the playback controls for this DPI.
      CenterPlaybackControls();

      // Wire up events.
      playPause.Click += new System.EventHandler(playPause_Click);
      // Click handlers are attached only after sizing and centering are done.
      stop.Click += new System.EventHandler(stop_Click);
      rewind.Click += new System.EventHandler(rewind_Click);
      fastForward.Click += new System.EventHandler(fastForward_Click);
      mute.Click += new System.EventHandler(mute_Click);
    }
    #endregion

    #region properties

    /// <summary>
    /// Gets or sets the PlayControlMode.
    /// </summary>
    public PlayControlMode PlayControlMode
    {
      // The setter reapplies visibility only when the mode actually changes.
      get { return _mode; }
      set
      {
        if (_mode != value)
        {
          _mode = value;
          PlayControlModeChanged();
        }
      }
    }

    /// <summary>
    /// Gets or sets whether or not the 'End Remote Connection' link is visible.
    /// </summary>
    public bool CloseConnectionLinkVisible
    {
      // Only the visibility of the link is exposed; clicks on it surface through
      // CloseConnectionsClicked.
      get { return lnkCloseAll.Visible; }
      set { lnkCloseAll.Visible = value; }
    }

    /// <summary>
    /// Enables or disables buttons.
    /// </summary>
    /// <param name="buttons">A bitmask of one or more PlaybackButton values indicating which buttons to which enabled applies.</param>
    /// <param name="enabled">A boolean value indicating whether or not the specified buttons should be enabled or disabled.</param>
    public void SetButtonEnabled(PlaybackButton buttons, bool enabled)
    {
      // Don't allow for play and pause to be enabled/visible/invisible individually; these are a single button
      if ((buttons & PlaybackButton.Play) == PlaybackButton.Play || (buttons & PlaybackButton.Pause) == PlaybackButton.Pause)
      {
        // Either the Play or the Pause bit affects the single playPause button. Only these five
        // buttons are handled, so Volume and Speed bits have no effect in this method.
        playPause.Enabled = enabled;
      }
      if ((buttons & PlaybackButton.Stop) == PlaybackButton.Stop)
      {
        stop.Enabled = enabled;
      }
      if ((buttons & PlaybackButton.Rewind) == PlaybackButton.Rewind)
      {
        rewind.Enabled = enabled;
      }
      if ((buttons & PlaybackButton.FastForward) == PlaybackButton.FastForward)
      {
        fastForward.Enabled = enabled;
      }
      if ((buttons & PlaybackButton.Mute) == PlaybackButton.Mute)
      {
        mute.Enabled = enabled;
      }
    }

    /// <summary>
    /// Sets the visibility of the specified buttons.
    /// </summary>
    /// <param name="buttons">A bitmask of one or more PlaybackButton values indicating which buttons to change.</param>
    /// <param name="visible">A boolean value indicating whether or not the specified buttons should be shown or hidden.</param>
    public void SetButtonVisibility(PlaybackButton buttons, bool visible)
    {
      // Don't allow for play and pause to be enabled/visible/invisible individually; these are a single button
      if ((buttons & PlaybackButton.Play) == PlaybackButton.Play || (buttons & PlaybackButton.Pause) == PlaybackButton.Pause)
      {
        // Unlike SetButtonEnabled, this also covers the volume slider and the speed selector.
        playPause.Visible = visible;
      }
      if ((buttons & PlaybackButton.Stop) == PlaybackButton.Stop)
      {
        stop.Visible = visible;
      }
      if ((buttons & PlaybackButton.Rewind) == PlaybackButton.Rewind)
      {
        rewind.Visible = visible;
      }
      if ((buttons & PlaybackButton.FastForward) == PlaybackButton.FastForward)
      {
        fastForward.Visible = visible;
      }
      if ((buttons & PlaybackButton.Volume) == PlaybackButton.Volume)
      {
        volumeSlider.Visible = visible;
      }
      if ((buttons & PlaybackButton.Speed) == PlaybackButton.Speed)
      {
        speed.Visible = visible;
      }
      if ((buttons & PlaybackButton.Mute) == PlaybackButton.Mute)
      {
        mute.Visible = visible;
      }
    }

    /// <summary>
    /// Gets or sets the current volume (0 - 100).
    /// </summary>
    public int Volume
    {
      get
      {
        // While muted the slider keeps its old position, so Minimum is reported instead; for
        // example, muted with the slider at 70, the getter returns 0.
        if (_muted)
        {
          return volumeSlider.Minimum;
        }
        else
        {
          return volumeSlider.Value;
        }
      }
      set
      {
        // This writes the slider directly. If the slider raises ValueChanged, a value above
        // Minimum clears the mute through volumeSlider_ValueChanged.
        volumeSlider.Value = value;
      }
    }

    /// <summary>
    /// Gets or sets the current SpeedLevel for playback.
    /// </summary>
    public SpeedLevel Speed
    {
      get { return speed.Value; }
      set
      {
        speed.Value = value;
      }
    }

    /// <summary>
    /// Increases the playback speed by one level.
    /// </summary>
    public void SpeedUp()
    {
      // Steps Half to Normal to Faster to Fastest; Fastest and any other level are left unchanged.
      switch (speed.Value)
      {
        case SpeedLevel.Normal:
          speed.Value = SpeedLevel.Faster;
          break;
        case SpeedLevel.Half:
          speed.Value = SpeedLevel.Normal;
          break;
        case SpeedLevel.Faster:
          speed.Value = SpeedLevel.Fastest;
          break;
      }
    }

    /// <summary>
    /// Increases the playback speed by one level. When there are multiple selectable speeds, individually cycles through them.
    /// </summary>
    public void SpeedUpAdvanced()
    {
      // Inserts the four advanced levels between Normal and Faster, so five calls take Normal to
      // Faster; Fastest and ExFastest stay where they are.
      switch (speed.Value)
      {
        case SpeedLevel.Normal:
          speed.Value = SpeedLevel.Advanced_1_1;
          break;
        case SpeedLevel.Advanced_1_1:
          speed.Value = SpeedLevel.Advanced_1_2;
          break;
        case SpeedLevel.Advanced_1_2:
          speed.Value = SpeedLevel.Advanced_1_3;
          break;
        case SpeedLevel.Advanced_1_3:
          speed.Value = SpeedLevel.Advanced_1_4;
          break;
        case SpeedLevel.Advanced_1_4:
          speed.Value = SpeedLevel.Faster;
          break;
        case SpeedLevel.Half:
          speed.Value = SpeedLevel.Normal;
          break;
        case SpeedLevel.Faster:
          speed.Value = SpeedLevel.Fastest;
          break;
      }
    }

    /// <summary>
    /// Slows the playback speed by one level.
    /// </summary>
    public void SlowDown()
    {
      // Steps Fastest to Faster to Normal to Half; Half and the advanced levels are left
      // unchanged.
      switch (speed.Value)
      {
        case SpeedLevel.Normal:
          speed.Value = SpeedLevel.Half;
          break;
        case SpeedLevel.Fastest:
          speed.Value = SpeedLevel.Faster;
          break;
        case SpeedLevel.Faster:
          speed.Value = SpeedLevel.Normal;
          break;
      }
    }

    /// <summary>
    /// Slows the playback speed by one level. When there are multiple selectable speeds, individually cycles through them.
    /// </summary>
    public void SlowDownAdvanced()
    {
      // Mirrors SpeedUpAdvanced in reverse, and also steps ExFastest down to Fastest; Half is the
      // floor.
      switch (speed.Value)
      {
        case SpeedLevel.Normal:
          speed.Value = SpeedLevel.Half;
          break;
        case SpeedLevel.Advanced_1_1:
          speed.Value = SpeedLevel.Normal;
          break;
        case SpeedLevel.Advanced_1_2:
          speed.Value = SpeedLevel.Advanced_1_1;
          break;
        case SpeedLevel.Advanced_1_3:
          speed.Value = SpeedLevel.Advanced_1_2;
          break;
        case SpeedLevel.Advanced_1_4:
          speed.Value = SpeedLevel.Advanced_1_3;
          break;
        case SpeedLevel.Faster:
          speed.Value = SpeedLevel.Advanced_1_4;
          break;
        case SpeedLevel.Fastest:
          speed.Value = SpeedLevel.Faster;
          break;
        case SpeedLevel.ExFastest:
          speed.Value = SpeedLevel.Fastest;
          break;
      }
    }

    /// <summary>
    /// Sets whether or not the user is currently playing back audio.
    /// </summary>
    public bool Playing
    {
      // Write-only: this swaps only the tooltip and the three images of the one button and raises
      // no event.
      set
      {
        toolTip.SetToolTip(playPause, value ? AudioResources.PAUSE : AudioResources.PLAY);
        playPause.DefaultImage = value ? _pauseDefaultImage : _playDefaultImage;
        playPause.HoverImage = value ? _pauseHoverImage : _playHoverImage;
        playPause.DisabledImage = value ? _pauseDisabledImage : _playDisabledImage;
      }
    }

    /// <summary>
    /// Gets or sets whether the user has muted the audio.
    /// </summary>
    public bool Mute
    {
      get
      {
        return _muted;
      }
      set
      {
        // Setting false restores the remembered volume, as a click on the mute button does.
        OnMute(value);
      }
    }

    /// <summary>
    /// Gets or sets whether or not audio is available on this interface.
    /// </summary>
    public bool AudioAvailable
    {
      get
      {
        // The mute button's visibility stands in for availability, so SetButtonVisibility or a
        // mode change also alters what this returns.
        return mute.Visible;
      }
      set
      {
        mute.Visible = value;
        volumeSlider.Visible = value;
      }
    }

    /// <summary>
    /// Gets or sets the available SpeedLevels.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public System.Collections.Generic.IEnumerable<SpeedLevel> AvailableSpeedLevels
    {
      get { return speed.AvailableSpeedLevels; }
      set { speed.AvailableSpeedLevels = value; }
    }

    /// <summary>
    /// Gets or sets whether enhanced speed levels are available.
    /// </summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool AdvancedSpeedLevels
    {
      get { return speed.AdvancedSpeedLevels; }
      set { speed.AdvancedSpeedLevels = value; }
    }

    #endregion

    #region common methods

    /// <summary>
    /// Addes a control to the playback controls collection.
    /// </summary>
    /// <param name="control">The Control to add.</param>
    public void AddControl(Control control)
    {
      // A null control is ignored rather than added.
      if (control == null)
      {
        return;
      }

      _controlLayout.Controls.Add(control);
      // Re-centers so that the new control's height is counted; controls already centered keep
      // their total height, so they are not shifted again.
      CenterPlaybackControls();
    }

    /// <summary>
    /// Updates the volume display after being hidden.
    /// </summary>
    public void RecalulateVolume()
    {
      // Recomputes the slider's layout and then forces a repaint.
      volumeSlider.Recalculate();
      volumeSlider.Invalidate();
    }
    #endregion

    #region private methods

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // The base dispose runs on both paths.
      if (disposing && (components != null)) components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// The close link's position and size come from resource strings through Convert.ToInt32, so a
    /// non-numeric entry throws FormatException when the control is constructed.
    /// </summary>
    private void InitializeComponentEx()
    {
      this.lnkCloseAll = new System.Windows.Forms.LinkLabel();
      this.SuspendLayout();
      //
      // lnkCloseAll
      //
      this.lnkCloseAll.Location = new System.Drawing.Point(System.Convert.ToInt32(AudioResources.END_REMOTE_CONNECTION_LINKLABEL_LOCATION_X), System.Convert.ToInt32(AudioResources.END_REMOTE_CONNECTION_LINKLABEL_LOCATION_Y));
      this.lnkCloseAll.Name = "lnkCloseAll";
      this.lnkCloseAll.Size = new System.Drawing.Size(System.Convert.ToInt32(AudioResources.END_REMOTE_CONNECTION_LINKLABEL_SIZE_WIDTH), System.Convert.ToInt32(AudioResources.END_REMOTE_CONNECTION_LINKLABEL_SIZE_HEIGHT));
      this.lnkCloseAll.Text = AudioResources.END_REMOTE_CONNECTION_LINKLABEL;
      this.lnkCloseAll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.lnkCloseAll.Visible = false;
      this.lnkCloseAll.Click += new System.EventHandler(this.OnCloseAllClick);
      this._controlLayout.Controls.Add(this.lnkCloseAll);

      // In right-to-left layouts the speed selector and volume slider are anchored to the right
      // edge instead of the left.
      if (RightToLeft == RightToLeft.Yes)
      {
        speed.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        volumeSlider.Anchor = AnchorStyles.Top | AnchorStyles.Right;
      }

      toolTip = new ToolTip();
      // InitialDelay is in milliseconds, so tooltips appear after two seconds of hovering.
      toolTip.InitialDelay = 2000;
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Centers the playback controls using the max control height for margin calculation.
    /// </summary>
    private void CenterPlaybackControls()
    {
      this.SuspendLayout();

      // The tallest control sets the target row height, and the hidden close link is also
      // measured; the panel always holds controls here, so Max has input.
      var maxHeight = _controlLayout.Controls.Cast<Control>().Select(t => t.Height).Max();
      foreach (Control ctrl in _controlLayout.Controls)
      {
        if (ctrl != lnkCloseAll)
        {
          // The free space is split evenly between top and bottom. For example, maxHeight 40,
          // height 24 and margins 3/3 give (40-24-6)/2 = 5, so the margins become 8/8 and 24+8+8 =
          // 40. A later call computes 0 and leaves them unchanged, and odd leftovers lose one
          // pixel to integer division.
          var margin = (maxHeight - ctrl.Height - ctrl.Margin.Top - ctrl.Margin.Bottom) / 2;
          ctrl.Margin = new Padding(ctrl.Margin.Left, margin + ctrl.Margin.Top, ctrl.Margin.Right, margin + ctrl.Margin.Bottom);
        }
      }

      this.ResumeLayout();
    }

    /// <summary>
    /// PlayStop hides everything except play/pause and stop, which are not touched. Full or any
    /// unlisted mode shows all five of the others again, overriding earlier SetButtonVisibility
    /// calls.
    /// </summary>
    private void PlayControlModeChanged()
    {
      bool displayAllControls = true;

      switch (_mode)
      {
        case PlayControlMode.Full:
          displayAllControls = true;
          break;
        case PlayControlMode.PlayStop:
          displayAllControls = false;
          break;
      }

      rewind.Visible = displayAllControls;
      fastForward.Visible = displayAllControls;
      mute.Visible = displayAllControls;
      volumeSlider.Visible = displayAllControls;
      speed.Visible = displayAllControls;
    }

    /// <summary>
    /// Exceptions thrown by subscribers are caught and dropped here, so a failing handler never
    /// reaches the button's click path; the same pattern repeats in the raisers below.
    /// </summary>
    private void OnPlay()
    {
      try
      {
        if (Play != null)
        {
          Play(this, EventArgs.Empty);
        }
      }
      catch (Exception) { }
    }

    private void OnStop()
    {
      try
      {
        if (Stop != null)
        {
          Stop(this, EventArgs.Empty);
        }
      }
      catch (Exception) { }
    }

    private void OnRewind()
    {
      try
      {
        if (Rewind != null)
        {
          Rewind(this, EventArgs.Empty);
        }
      }
      catch (Exception) { }
    }

    private void OnFastForward()
    {
      try
      {
        if (FastForward != null)
        {
          FastForward(this, EventArgs.Empty);
        }
      }
      catch (Exception) { }
    }

    private void OnVolumeChanged()
    {
      try
      {
        if (VolumeChanged != null)
        {
          VolumeChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception) { }
    }

    private void OnSpeedChanged()
    {
      try
      {
        if (SpeedChanged != null)
        {
          SpeedChanged(this, EventArgs.Empty);
        }
      }
      catch (Exception) { }
    }
    #endregion

    #region private members
    private PictureButton playPause;
    private PictureButton stop;
    private PictureButton rewind;
    private PictureButton fastForward;
    private PictureButton mute;
    private VolumeSlider volumeSlider;
    private SpeedSelector speed;
    private ToolTip toolTip;

    /// <summary>
    /// Starts at Full, which matches the initially visible controls, so the setter's change check
    /// skips a redundant refresh.
    /// </summary>
    private PlayControlMode _mode = PlayControlMode.Full;

    /// <summary>
    /// The mute state is independent of the slider position; see the Volume getter.
    /// </summary>
    private bool _muted = false;
    /// <summary>
    /// This holds the slider value captured at mute time, and its default of 100 matches the
    /// slider's starting value.
    /// </summary>
    private int _lastVolume = 100;

    private LinkLabel lnkCloseAll;
    private FlowLayoutPanel _controlLayout;

    /// <summary>
    /// Cached scaled images: play/pause pairs swap in Playing, and mute on/off sets swap in OnMute.
    /// </summary>
    private Image
      _playDefaultImage, _playHoverImage, _playDisabledImage,
      _pauseDefaultImage, _pauseHoverImage, _pauseDisabledImage,
      _muteOnDefaultImage, _muteOnHoverImage, _muteOnDisabledImage,
      _muteOffDefaultImage, _muteOffHoverImage, _muteOffDisabledImage;

    private System.ComponentModel.Container components = null;

    private HighResolutionSettings _highResolutionSettings = null;

    #endregion

    #region button events

    /// <summary>
    /// Creates the children in flow order: play/pause, stop, rewind, fast-forward, mute, volume,
    /// speed. Images start null and are filled by the constructor. The slider gets a range of 0 to
    /// 100 starting at 100, and the speed starts at Normal. The ValueChanged handlers are attached
    /// here, while the click handlers are attached later in the constructor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlayControl));
      this._controlLayout = new System.Windows.Forms.FlowLayoutPanel();
      this.playPause = new PictureButton();
      this.stop = new PictureButton();
      this.rewind = new PictureButton();
      this.fastForward = new PictureButton();
      this.mute = new PictureButton();
      this.volumeSlider = new VolumeSlider();
      this.speed = new SpeedSelector();
      this._controlLayout.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.playPause)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.stop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.rewind)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.fastForward)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.mute)).BeginInit();
      this.SuspendLayout();
      // 
      // _controlLayout
      // 
      resources.ApplyResources(this._controlLayout, "_controlLayout");
      this._controlLayout.Controls.Add(this.playPause);
      this._controlLayout.Controls.Add(this.stop);
      this._controlLayout.Controls.Add(this.rewind);
      this._controlLayout.Controls.Add(this.fastForward);
      this._controlLayout.Controls.Add(this.mute);
      this._controlLayout.Controls.Add(this.volumeSlider);
      this._controlLayout.Controls.Add(this.speed);
      this._controlLayout.Name = "_controlLayout";
      // 
      // playPause
      // 
      resources.ApplyResources(this.playPause, "playPause");
      this.playPause.Cursor = System.Windows.Forms.Cursors.Hand;
      this.playPause.DefaultImage = null;
      this.playPause.DisabledImage = null;
      this.playPause.HoverImage = null;
      this.playPause.Name = "playPause";
      this.playPause.TabStop = false;
      // 
      // stop
      // 
      resources.ApplyResources(this.stop, "stop");
      this.stop.Cursor = System.Windows.Forms.Cursors.Hand;
      this.stop.DefaultImage = null;
      this.stop.DisabledImage = null;
      this.stop.HoverImage = null;
      this.stop.Name = "stop";
      this.stop.TabStop = false;
      // 
      // rewind
      // 
      resources.ApplyResources(this.rewind, "rewind");
      this.rewind.Cursor = System.Windows.Forms.Cursors.Hand;
      this.rewind.DefaultImage = null;
      this.rewind.DisabledImage = null;
      this.rewind.HoverImage = null;
      this.rewind.Name = "rewind";
      this.rewind.TabStop = false;
      // 
      // fastForward
      // 
      resources.ApplyResources(this.fastForward, "fastForward");
      this.fastForward.Cursor = System.Windows.Forms.Cursors.Hand;
      this.fastForward.DefaultImage = null;
      this.fastForward.DisabledImage = null;
      this.fastForward.HoverImage = null;
      this.fastForward.Name = "fastForward";
      this.fastForward.TabStop = false;
      // 
      // mute
      // 
      resources.ApplyResources(this.mute, "mute");
      this.mute.Cursor = System.Windows.Forms.Cursors.Hand;
      this.mute.DefaultImage = null;
      this.mute.DisabledImage = null;
      this.mute.HoverImage = null;
      this.mute.Name = "mute";
      this.mute.TabStop = false;
      // 
      // volumeSlider
      // 
      resources.ApplyResources(this.volumeSlider, "volumeSlider");
      this.volumeSlider.Cursor = System.Windows.Forms.Cursors.Hand;
      this.volumeSlider.Maximum = 100;
      this.volumeSlider.Minimum = 0;
      this.volumeSlider.Name = "volumeSlider";
      this.volumeSlider.TabStop = false;
      this.volumeSlider.Value = 100;
      this.volumeSlider.ValueChanged += new System.EventHandler(this.volumeSlider_ValueChanged);
      // 
      // speed
      // 
      resources.ApplyResources(this.speed, "speed");
      this.speed.Cursor = System.Windows.Forms.Cursors.Hand;
      this.speed.Name = "speed";
      this.speed.TabStop = false;
      this.speed.Value = PELMEDEX.Windows.Forms.Audio.SpeedLevel.Normal;
      this.speed.ValueChanged += new System.EventHandler(this.speed_ValueChanged);
      // 
      // PlayControl
      // 
      resources.ApplyResources(this, "$this");
      this.Controls.Add(this._controlLayout);
      this.Name = "PlayControl";
      this._controlLayout.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.playPause)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.stop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.rewind)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.fastForward)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.mute)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Each click handler forwards only while its button is enabled.
    /// </summary>
    private void playPause_Click(object sender, System.EventArgs e)
    {
      if (playPause.Enabled)
      {
        OnPlay();
      }
    }

    private void stop_Click(object sender, System.EventArgs e)
    {
      if (stop.Enabled)
      {
        OnStop();
      }
    }

    private void rewind_Click(object sender, System.EventArgs e)
    {
      if (rewind.Enabled)
      {
        OnRewind();
      }
    }

    private void fastForward_Click(object sender, System.EventArgs e)
    {
      if (fastForward.Enabled)
      {
        OnFastForward();
      }
    }

    /// <summary>
    /// Any change to a value above Minimum means the user picked a volume, so mute is cleared
    /// without restoring _lastVolume. For example, muted at 60, dragging to 30 unmutes and keeps
    /// 30. Reaching Minimum leaves the mute flag as it was, and VolumeChanged is raised in every
    /// case.
    /// </summary>
    private void volumeSlider_ValueChanged(object sender, EventArgs e)
    {
      // The control has its own internal value; only change when not at the minimum value.
      if (volumeSlider.Value != volumeSlider.Minimum)
      {
        // Take off mute.
        OnMute(false, false);
      }

      OnVolumeChanged();
    }

    private void speed_ValueChanged(object sender, EventArgs e)
    {
      // Relays any selector change, including those made by SpeedUp and SlowDown, if the selector
      // raises ValueChanged for them.
      OnSpeedChanged();
    }

    private void mute_Click(object sender, System.EventArgs e)
    {
      // Toggles the mute state, so a second click restores the remembered volume.
      OnMute(!_muted);
    }

    private void OnMute(bool value)
    {
      OnMute(value, true);
    }

    /// <summary>
    /// Nothing happens when the state is unchanged. Muting stores the slider value and notifies
    /// listeners, who should read Volume, which now returns Minimum. Unmuting writes the stored
    /// value back only when setVolumeOnUnmute is true. The slider path passes false so that the
    /// user's new value is kept.
    /// </summary>
    private void OnMute(bool value, bool setVolumeOnUnmute)
    {
      if (value != _muted)
      {
        bool oldValue = _muted;
        _muted = value;
        if (oldValue)
        {
          // Setting the volume for an edit control calls this method... if we don't need it, skip it.
          if (setVolumeOnUnmute)
          {
            // When this assignment raises ValueChanged, volumeSlider_ValueChanged finds _muted
            // already false, so OnMute returns at once without re-entering.
            volumeSlider.Value = _lastVolume;
            if (volumeSlider.Value == _lastVolume)
            {
              // ValueChanged event does not always fire.
              OnVolumeChanged();
            }
          }
        }
        else
        {
          // The slider itself is not moved on mute; only the remembered value and the reported
          // Volume change.
          _lastVolume = volumeSlider.Value;
          OnVolumeChanged();
        }

        // The images follow the new state, so the button shows whether audio is muted.
        mute.DefaultImage = (_muted) ? _muteOnDefaultImage : _muteOffDefaultImage;
        mute.HoverImage = (_muted) ? _muteOnHoverImage : _muteOffHoverImage;
        mute.DisabledImage = (_muted) ? _muteOnDisabledImage : _muteOffDisabledImage;
      }
    }

    /// <summary>
    /// Unlike the other raisers, this passes on the link's original EventArgs, and it also discards
    /// handler exceptions.
    /// </summary>
    private void OnCloseAllClick(object sender, EventArgs e)
    {
      try
      {
        if (this.CloseConnectionsClicked != null)
        {
          this.CloseConnectionsClicked(this, e);
        }
      }
      catch (Exception) { }
    }
    #endregion
  }
}
