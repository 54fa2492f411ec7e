/*
 * Runs one write-and-read round trip of the OccupancyDaylight plug-in from the command line
 * against a simulated sensor. A view model starts from the simulated device defaults and takes any
 * settings given as arguments. It is then written through the data handler with the script named
 * by the first argument. A second, fresh view model is read back from the same sensor and node, so
 * the printed values are what the sensor stored, not what was sent. A refused write ends the run
 * with exit code 1.
 */
using System;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureOccupancyDaylight;
using NetworkLayout;
using Utility.FeatureSet;

/// <summary>
/// Does the host's part: writes the values given on the command line to a simulated sensor through
/// the plug-in, reads them back and prints them.
/// Usage: scriptId [holdTime prolongTime graceFading backgroundLightLevel ledIndicator occupancy daylightBasedControl [occupancyMode ecoLevel]]
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        IFeaturePlugin plugin = new FeatureOccupancyDaylight.FeatureOccupancyDaylight();
        var sensor = new SimulatedSensor();
        var node = new NetworkNode();

        var viewModel = (OccupancyDaylightViewModel) plugin.GetViewModel(1);
        plugin.InitializeViewModel(new SimulatedDeviceProperties(), viewModel);
        // More than seven arguments means all seven settings are present in args[1] to args[7].
        // With fewer, the device defaults set by InitializeViewModel are written unchanged; for
        // example, HoldTime stays 20.
        if (args.Length > 7)
        {
            viewModel.HoldTime.Value = Int32.Parse(args[1]);
            viewModel.ProlongTime.Value = Int32.Parse(args[2]);
            viewModel.GraceFading.Value = Int32.Parse(args[3]);
            viewModel.BackgroundLightLevel.Value = Int32.Parse(args[4]);
            viewModel.LedIndicator.Value = Boolean.Parse(args[5]);
            viewModel.Occupancy.Value = Boolean.Parse(args[6]);
            viewModel.DaylightBasedControl.Value = Boolean.Parse(args[7]);
        }
        // Occupancy mode and eco level need at least ten arguments. Byte.Parse throws
        // OverflowException for text above 255.
        if (args.Length > 9)
        {
            viewModel.OccupancyMode.Value = Byte.Parse(args[8]);
            viewModel.EcoLevel.Value = Byte.Parse(args[9]);
        }

        var script = plugin.GetScript(args[0], sensor);
        // An unknown script id yields null, as the tests check with "Other".
        if (script == null)
        {
            Console.WriteLine("The plug-in has no script " + args[0] + ".");
            return 1;
        }

        try
        {
            plugin.GetDataHandler(viewModel).WriteDevice(script, node);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine(e.Message);
            // A refused prolong time such as 61 leaves a Warning status and a message on the
            // parameter, as the tests check. Other refusals print only the exception message.
            if (viewModel.ProlongTime.Status != ParameterStatus.Normal)
            {
                Console.WriteLine("ProlongTime: " + viewModel.ProlongTime.Status + ", " + viewModel.ProlongTime.StatusMessage);
            }
            return 1;
        }

        var readBack = (OccupancyDaylightViewModel) plugin.GetViewModel(1);
        plugin.GetDataHandler(readBack).ReadDevice(script, node);
        // The tests expect banks 11 and 12 here for both script ids.
        Console.WriteLine("UsedMemoryBanks: " + String.Join(", ", script.UsedMemoryBanks()));
        Console.WriteLine("HoldTime: " + readBack.HoldTime.Value);
        Console.WriteLine("ProlongTime: " + readBack.ProlongTime.Value);
        Console.WriteLine("GraceFading: " + readBack.GraceFading.Value);
        Console.WriteLine("BackgroundLightLevel: " + readBack.BackgroundLightLevel.Value);
        Console.WriteLine("LedIndicator: " + readBack.LedIndicator.Value);
        Console.WriteLine("Occupancy: " + readBack.Occupancy.Value);
        Console.WriteLine("DaylightBasedControl: " + readBack.DaylightBasedControl.Value);
        // The handler fills readBack's mode and level only from the device script. This table
        // check keeps them unprinted for the control script, where they were never read from the
        // sensor.
        if (script.FeatureData.ContainsKey(OccupancyDaylight.OccupancyMode))
        {
            Console.WriteLine("OccupancyMode: " + readBack.OccupancyMode.Value);
            Console.WriteLine("EcoLevel: " + readBack.EcoLevel.Value);
        }
        return 0;
    }
}
