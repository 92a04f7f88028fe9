/*
 * Describes a plugin: its display details, its view model and window types, and its ContextDemand
 * flags.
 */
using System;

namespace Ixdalin.AMCIPConfig.Contracts
{
    public interface IPlugin {
        string Name { get; }

        Type ViewModelType { get; }
        Type WindowType { get; }
        object Icon { get; }
        string ToolTip { get; }

        ContextDemand ContextDemand { get; }
    }
}
