// Stand-in for the host tool's feature library: the script base, the data handler base, the view
// model types, the plug-in interfaces and the generic texts.
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics
{
    /// <summary>
    /// Texts shared by the features.
    /// </summary>
    public static class FeatureGenericStrings
    {
        public const string Script_FeatureValueNotWithinRange = "The value of {0} is not within the allowed range (code {1}).";
        public const string Validator_IncorrectModelProvided = "Incorrect view model provided in {0}.";
    }
}

namespace FeatureGenerics.Scripts
{
    /// <summary>
    /// Base of a feature's script: holds its data tables and hands memory-bank calls for a node to the
    /// communication manager.
    /// </summary>
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager _commManager;

        protected FeatureScript(ICommunicationManager commManager, object specialParametersObject)
        {
            _commManager = commManager;
        }

        /// <summary>
        /// Data tables of the feature by name.
        /// </summary>
        public Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        /// <summary>
        /// Memory banks the script uses.
        /// </summary>
        public virtual List<ushort> UsedMemoryBanks()
        {
            return new List<ushort>();
        }

        /// <summary>
        /// Runs the action at once, so queued actions run in the order they were queued.
        /// </summary>
        protected void QueueAction(Action action, string dataName, ReadWriteStatus status, NetworkNode node)
        {
            action();
        }

        protected void ReadMemoryBank(ushort bank, byte address, byte length, Action<CommunicationMessage> callback, NetworkNode node)
        {
            callback(new CommunicationMessage { DC = bank, Addr = address, Data = _commManager.ReadMemoryBank(node, bank, address, length) });
        }

        protected void WriteMemoryBank(ushort bank, byte address, byte[] data, NetworkNode node)
        {
            _commManager.WriteMemoryBank(node, bank, address, data);
        }

        protected void UnlockMemoryBank(ushort bank, NetworkNode node)
        {
            _commManager.UnlockMemoryBank(node, bank);
        }

        protected void LockMemoryBank(ushort bank, NetworkNode node)
        {
            _commManager.LockMemoryBank(node, bank);
        }
    }
}

namespace FeatureGenerics.ViewModel
{
    /// <summary>
    /// State of a parameter after validation.
    /// </summary>
    public enum ParameterStatus
    {
        Normal,
        Warning
    }

    /// <summary>
    /// A parameter of a view model, apart from its value.
    /// </summary>
    public abstract class FeatureParameter
    {
        public ParameterStatus Status { get; set; }
        public string StatusMessage { get; set; }

        /// <summary>
        /// Raised each time the value is set.
        /// </summary>
        public event EventHandler ValueChanged;

        protected void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A parameter of a view model with its value.
    /// </summary>
    public class FeatureParameter<T> : FeatureParameter
    {
        private T _value;

        public T Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnValueChanged();
            }
        }
    }

    /// <summary>
    /// Base of a feature's view model.
    /// </summary>
    public abstract class FeatureViewModel
    {
        /// <summary>
        /// The host keeps the feature's id, name and version; nothing here reads them.
        /// </summary>
        protected FeatureViewModel(String featureId, String readableName, Int32 featureVersion, Int32? featureIdExtension)
        {
        }

        /// <summary>
        /// Raised when the view model changes; the host listens to it.
        /// </summary>
        public event EventHandler<bool> ViewModelChanged;

        public abstract void Copy(FeatureViewModel model);

        protected void InvokeViewModelChanged(bool isModified)
        {
            ViewModelChanged?.Invoke(this, isModified);
        }
    }
}

namespace FeatureGenerics.DataHandler
{
    /// <summary>
    /// Moves a feature between a node and a view model; the host calls these two.
    /// </summary>
    public abstract class FeatureDataHandlerBase
    {
        protected FeatureDataHandlerBase(FeatureViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        protected FeatureViewModel ViewModel { get; }

        public abstract void ReadDevice(FeatureScript script, NetworkNode node);

        public abstract void WriteDevice(FeatureScript script, NetworkNode node);
    }
}

namespace FeatureGenerics.Interfaces
{
    /// <summary>
    /// The features of a device.
    /// </summary>
    public interface IFeatures
    {
    }

    /// <summary>
    /// A feature plug-in as the host loads it.
    /// </summary>
    public interface IFeaturePlugin
    {
        string FeatureId { get; }

        FeatureScript GetScript(string scriptId, ICommunicationManager commManager, object specialParametersObject = null);

        FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null, object specialParametersObject = null);

        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel, NetworkNode readNode = null);

        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null, PrivilegesData privilegesData = null);
    }
}
