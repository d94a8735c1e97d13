/*
 * Runs once at start. Each resolve of ItsbPayeeGroupNameService builds a new
 * tsbPayeeGroupNameService from the "jalneLor" connection string and provider name. The static
 * AutoMapper gets the payee group profile that the service's Mapper calls rely on.
 */
using System;
using System.Configuration;
using System.Web;
using AutoMapper;
using Unity;
using Unity.Injection;
using jalneLor.Biz.Service;
using jalneLor.Interface.AutoMapperProfile;
using jalneLor.Interface.Service;

namespace jalneLor.Web
{
    public class Global : HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            var connection = ConfigurationManager.ConnectionStrings["jalneLor"];
            var container = new UnityContainer();
            container.RegisterType<ItsbPayeeGroupNameService, tsbPayeeGroupNameService>(
                new InjectionConstructor(connection.ConnectionString, connection.ProviderName));
            // basePage builds each page up from this container.
            Application["Container"] = container;
            Mapper.Initialize(config => config.AddProfile<cysalinPayeeGroupNameProfile>());
        }
    }
}
