/*
 * Checks the plug-in end to end against a simulated sensor. The tests cover script lookup, writing
 * settings and reading them back into a fresh view model, device defaults, change notifications
 * from Copy, and refusal of out-of-range settings or a foreign view model. Tests inspect the
 * sensor's banks directly, so byte positions are checked as well as round-tripped values.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using NetworkLayout;
using Xunit;

/// <summary>
/// Runs the plug-in as the host joins it, against the simulated sensor.
/// </summary>
public class OccupancyDaylightTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts with zeroed banks. The
    /// sensor keys banks by node reference, so writes and reads must use this same node.
    /// </summary>
    private readonly IFeaturePlugin _plugin = new FeatureOccupancyDaylight.FeatureOccupancyDaylight();
    private readonly SimulatedSensor _sensor = new SimulatedSensor();
    private readonly NetworkNode _node = new NetworkNode();

    /// <summary>
    /// Values start at the simulated defaults: 20, 5, 10, 50, true, true, false, 1 and 0.
    /// </summary>
    private OccupancyDaylightViewModel NewViewModel()
    {
        var viewModel = (OccupancyDaylightViewModel) _plugin.GetViewModel(1);
        _plugin.InitializeViewModel(new SimulatedDeviceProperties(), viewModel);
        return viewModel;
    }

    /// <summary>
    /// Reading into a separate view model makes every asserted value come from the sensor, not from
    /// the model that was written.
    /// </summary>
    private OccupancyDaylightViewModel WriteAndReadBack(FeatureScript script, OccupancyDaylightViewModel viewModel)
    {
        _plugin.GetDataHandler(viewModel).WriteDevice(script, _node);
        var readBack = (OccupancyDaylightViewModel) _plugin.GetViewModel(1);
        _plugin.GetDataHandler(readBack).ReadDevice(script, _node);
        return readBack;
    }

    [Fact]
    public void PluginHandsOutBothScriptsOverBanks11And12()
    {
        Assert.Equal("OccupancyDaylight", _plugin.FeatureId);
        Assert.Equal(new List<ushort> { 11, 12 }, _plugin.GetScript("OccupancyDaylightControl", _sensor).UsedMemoryBanks());
        Assert.Equal(new List<ushort> { 11, 12 }, _plugin.GetScript("OccupancyDaylightDevice", _sensor).UsedMemoryBanks());
        Assert.Null(_plugin.GetScript("Other", _sensor));
    }

    [Fact]
    public void SevenSettingsAreWrittenToBothBanksAndReadBack()
    {
        var viewModel = NewViewModel();
        viewModel.HoldTime.Value = 30;
        viewModel.ProlongTime.Value = 255;
        viewModel.GraceFading.Value = 7;
        viewModel.BackgroundLightLevel.Value = 40;
        viewModel.LedIndicator.Value = true;
        viewModel.Occupancy.Value = false;
        viewModel.DaylightBasedControl.Value = true;

        var readBack = WriteAndReadBack(_plugin.GetScript("OccupancyDaylightControl", _sensor), viewModel);

        // The sensor drops writes to locked banks, so these bytes also show each bank was unlocked
        // while written. The four numbers sit one byte each from address 4 of bank 11, and the
        // three flags sit as 1 or 0 from address 4 of bank 12.
        Assert.Equal(new byte[] { 30, 255, 7, 40 }, _sensor.ReadMemoryBank(_node, 11, 4, 4));
        Assert.Equal(new byte[] { 1, 0, 1 }, _sensor.ReadMemoryBank(_node, 12, 4, 3));
        Assert.Equal((30, 255, 7, 40), (readBack.HoldTime.Value, readBack.ProlongTime.Value, readBack.GraceFading.Value, readBack.BackgroundLightLevel.Value));
        Assert.Equal((true, false, true), (readBack.LedIndicator.Value, readBack.Occupancy.Value, readBack.DaylightBasedControl.Value));
    }

    [Fact]
    public void DeviceScriptWritesAndReadsOccupancyModeAndEcoLevel()
    {
        var viewModel = NewViewModel();
        viewModel.OccupancyMode.Value = 2;
        viewModel.EcoLevel.Value = 3;

        var readBack = WriteAndReadBack(_plugin.GetScript("OccupancyDaylightDevice", _sensor), viewModel);

        // The device script puts mode and level at addresses 8 and 9 of bank 11. HoldTime reading
        // back as the default 20 shows the seven settings are written alongside them.
        Assert.Equal(new byte[] { 2, 3 }, _sensor.ReadMemoryBank(_node, 11, 8, 2));
        Assert.Equal(2, readBack.OccupancyMode.Value);
        Assert.Equal(3, readBack.EcoLevel.Value);
        Assert.Equal(20, readBack.HoldTime.Value);
    }

    [Fact]
    public void CopyTakesValuesWithOneNotificationAndEditsStillNotify()
    {
        var source = NewViewModel();
        source.HoldTime.Value = 99;
        source.EcoLevel.Value = 4;
        var target = (OccupancyDaylightViewModel) _plugin.GetViewModel(1);
        var notifications = 0;
        target.ViewModelChanged += (sender, modified) => notifications++;

        // Copy sets nine parameters yet must raise a single ViewModelChanged; ProlongTime 5 is the
        // source's default. A later single edit must still raise one more.
        target.Copy(source);
        Assert.Equal((99, (byte) 4, 5), (target.HoldTime.Value, target.EcoLevel.Value, target.ProlongTime.Value));
        Assert.Equal(1, notifications);

        target.GraceFading.Value = 1;
        Assert.Equal(2, notifications);
    }

    [Fact]
    public void InitializeViewModelTakesTheDeviceDefaults()
    {
        var viewModel = NewViewModel();

        Assert.Equal((20, 5, 10, 50), (viewModel.HoldTime.Value, viewModel.ProlongTime.Value, viewModel.GraceFading.Value, viewModel.BackgroundLightLevel.Value));
        Assert.Equal((true, true, false, (byte) 1, (byte) 0), (viewModel.LedIndicator.Value, viewModel.Occupancy.Value, viewModel.DaylightBasedControl.Value, viewModel.OccupancyMode.Value, viewModel.EcoLevel.Value));
    }

    [Fact]
    public void ValidatorWarnsOfProlongTimeBetweenTheBounds()
    {
        var viewModel = NewViewModel();
        // 61 lies above 60 and is not 255, so the write is refused and leaves a Warning status and
        // a message on the parameter.
        viewModel.ProlongTime.Value = 61;

        Assert.Throws<ArgumentException>(() => _plugin.GetDataHandler(viewModel).WriteDevice(_plugin.GetScript("OccupancyDaylightControl", _sensor), _node));

        Assert.Equal(ParameterStatus.Warning, viewModel.ProlongTime.Status);
        Assert.False(string.IsNullOrEmpty(viewModel.ProlongTime.StatusMessage));
    }

    /// <summary>
    /// Each row moves one setting away from the defaults and names it; the error message must
    /// contain that name.
    /// </summary>
    [Theory]
    [InlineData(0, 5, 10, 50, "holdTime")]
    [InlineData(121, 5, 10, 50, "holdTime")]
    [InlineData(20, 254, 10, 50, "prolongTime")]
    [InlineData(20, 5, 61, 50, "graceFading")]
    [InlineData(20, 5, 10, 101, "backgroundLightLevel")]
    public void OutOfRangeSettingsAreRefusedAndNothingIsWritten(int holdTime, int prolongTime, int graceFading, int backgroundLightLevel, string name)
    {
        var viewModel = NewViewModel();
        viewModel.HoldTime.Value = holdTime;
        viewModel.ProlongTime.Value = prolongTime;
        viewModel.GraceFading.Value = graceFading;
        viewModel.BackgroundLightLevel.Value = backgroundLightLevel;

        var error = Assert.Throws<ArgumentException>(() => _plugin.GetDataHandler(viewModel).WriteDevice(_plugin.GetScript("OccupancyDaylightDevice", _sensor), _node));

        Assert.Contains(name, error.Message);
        // Addresses 4 to 9 of bank 11 and 4 to 6 of bank 12 stay zero. This shows validation runs
        // before any byte reaches the sensor, including the device script's mode and level bytes.
        Assert.Equal(new byte[6], _sensor.ReadMemoryBank(_node, 11, 4, 6));
        Assert.Equal(new byte[3], _sensor.ReadMemoryBank(_node, 12, 4, 3));
    }

    [Fact]
    public void ForeignViewModelIsRefused()
    {
        var handler = _plugin.GetDataHandler(new ForeignViewModel());

        // WriteDevice validates before it casts the view model. The refusal therefore arrives as
        // an ArgumentException, not the InvalidCastException the cast would throw.
        Assert.Throws<ArgumentException>(() => handler.WriteDevice(_plugin.GetScript("OccupancyDaylightControl", _sensor), _node));
    }

    /// <summary>
    /// Minimal view model of another feature; Copy does nothing, since only its type is checked.
    /// </summary>
    private sealed class ForeignViewModel : FeatureViewModel
    {
        public ForeignViewModel() : base("Other", "Other", 1, null)
        {
        }

        public override void Copy(FeatureViewModel model)
        {
        }
    }
}
