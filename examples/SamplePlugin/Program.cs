/*
 * Shows a plugin and its host working through an Autofac container. The plugin registers itself as
 * IPlugin, along with its view model and window types. The host resolves the plugin, then resolves
 * the view model and the window by the Type values the plugin reports. Devices stays null until
 * InitializeAsync runs, so the host must initialize the view model with a device context before
 * the window reads it. Hostname checking is one rule on the view model, and the window only prints
 * what the view model holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using Autofac;
using Ixdalin.AMCIPConfig.Contracts;
using Ixdalin.AMCIPConfig.Contracts.Common;
using Ixdalin.AMCIPConfig.Contracts.Common.Rules;
using Ixdalin.AMCIPConfig.Contracts.Models;

namespace SamplePlugin
{
    // A sample plugin: it describes itself and adds its types to the host's container.
    public sealed class HostnamePlugin: IPlugin, IPluginRegistration
    {
        public string Name => "Hostname";
        public Type ViewModelType => typeof(HostnameViewModel);
        public Type WindowType => typeof(ConsoleWindow);
        public object Icon => null;
        public string ToolTip => "Sets the hostname of the selected devices";
        public ContextDemand ContextDemand => ContextDemand.Unlocked | ContextDemand.MultipleDevices;

        public void RegisterTypes(ContainerBuilder builder)
        {
            // Registering this instance means resolving IPlugin returns the very object whose
            // RegisterTypes was called, not a new one.
            builder.RegisterInstance(this).As<IPlugin>();
            // These two types are registered as themselves, so ViewModelType and WindowType must
            // name exactly them; resolving any other Type from this container fails.
            builder.RegisterType<HostnameViewModel>();
            builder.RegisterType<ConsoleWindow>();
        }
    }

    public sealed class HostnameViewModel: NotifyDataErrorInfo<HostnameViewModel>, IPluginViewModel
    {
        private string _hostname;

        public HostnameViewModel()
        {
            // The predicate passes for 1 to 14 characters: "door03" (6) passes, while
            // "a-far-too-long-name" (19) fails and yields this message.
            this.Rules.Add(new DelegateRule<HostnameViewModel>(nameof(Hostname), "Hostname needs 1 to 14 characters",
                                                               model => !string.IsNullOrEmpty(model.Hostname)
                                                                        && model.Hostname.Length <= 14));
        }

        public IReadOnlyList<Device> Devices { get; private set; }

        public string Hostname
        {
            get { return this._hostname; }
            set { this.SetProperty(ref this._hostname, value); }
        }

        public Task InitializeAsync(PluginViewModelContext context)
        {
            // The window enumerates Devices later, so calling ShowDialog before this assignment
            // would meet a null list.
            this.Devices = context.Devices;
            return Task.CompletedTask;
        }
    }

    public sealed class ConsoleWindow: IWindow
    {
        public event EventHandler Closed;

        public object DataContext { get; set; }

        public bool? ShowDialog()
        {
            // The cast expects the host to have set DataContext to a HostnameViewModel; any other
            // object makes it throw.
            var viewModel = (HostnameViewModel)this.DataContext;
            foreach(var device in viewModel.Devices)
            {
                Console.WriteLine($"  {device}, credential required: {device.CredentialRequired}");
            }

            // GetErrors with no property name gathers the errors of every property, so this prints
            // nothing once Hostname is valid.
            foreach(var error in viewModel.GetErrors())
            {
                Console.WriteLine($"  error: {error}");
            }

            Console.WriteLine($"  hostname: {viewModel.Hostname}, has errors: {viewModel.HasErrors}");
            return true;
        }

        public void Close()
        {
            this.Closed?.Invoke(this, EventArgs.Empty);
        }
    }

    // The host's part: register the plugin, create its view model and window, and show it.
    public static class Program
    {
        public static async Task Main()
        {
            var builder = new ContainerBuilder();
            new HostnamePlugin().RegisterTypes(builder);
            using(var container = builder.Build())
            {
                var plugin = container.Resolve<IPlugin>();
                Console.WriteLine($"Plugin '{plugin.Name}' ({plugin.ToolTip}) demands {plugin.ContextDemand}");

                var viewModel = (IPluginViewModel)container.Resolve(plugin.ViewModelType);
                var devices = new[]
                {
                    new Device(PhysicalAddress.Parse("00-11-22-33-44-55"), "SN-0001",
                               new IPEndPoint(IPAddress.Parse("192.0.2.10"), 4711), new NetworkSettings("door01", 4711)),
                    new Device(PhysicalAddress.Parse("00-11-22-33-44-66"), "SN-0002",
                               new IPEndPoint(IPAddress.Parse("192.0.2.11"), 4711),
                               new NetworkSettings("door02", 4711, false, IPAddress.Parse("192.0.2.11")),
                               DeviceCapabilities.DTLS)
                };
                // The context copies the array and throws if it is given no devices.
                await viewModel.InitializeAsync(new PluginViewModelContext(devices));
                Console.WriteLine($"View model initialized with {devices.Length} devices");

                // What a user would type into the window: a bad hostname, then a good one.
                var hostnameViewModel = (HostnameViewModel)viewModel;
                // Subscribed before the assignments so both changes print: the first with the
                // length message, the second with an empty list.
                hostnameViewModel.ErrorsChanged += (sender, args) => Console.WriteLine(
                    $"{args.PropertyName} set to '{hostnameViewModel.Hostname}', errors: "
                    + $"[{string.Join(", ", hostnameViewModel.GetErrors(args.PropertyName).Cast<object>())}]");
                hostnameViewModel.Hostname = "a-far-too-long-name";
                hostnameViewModel.Hostname = "door03";

                var window = (IWindow)container.Resolve(plugin.WindowType);
                // The window gets the same initialized view model, so it prints both devices and
                // the final hostname "door03" with no errors.
                window.DataContext = viewModel;
                window.Closed += (sender, args) => Console.WriteLine("Window closed");
                Console.WriteLine($"ShowDialog returned {window.ShowDialog()}");
                window.Close();
            }
        }
    }
}
