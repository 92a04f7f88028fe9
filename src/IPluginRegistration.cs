/*
 * Lets a plugin add its own types to the Autofac container builder.
 */
using Autofac;

namespace Ixdalin.AMCIPConfig.Contracts
{
    public interface IPluginRegistration
    {
        void RegisterTypes(ContainerBuilder builder);
    }
}
