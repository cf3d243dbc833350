/*
 * Replaces MVC's default controller creation with a Castle Windsor container, so controllers get
 * their constructor dependencies, such as the repositories, from it. The container reads its
 * component setup from the castle configuration section. Each controller type in this assembly is
 * registered as transient, so every request gets a new instance, which ReleaseController returns
 * to the container.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;

using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Core.Resource;
using Castle.Windsor.Configuration.Interpreters;
using System.Reflection;

namespace WebUI
{
    public class WindsorControllerFactory : DefaultControllerFactory
    {
        private WindsorContainer container;

        public WindsorControllerFactory()
        {
            container = new WindsorContainer(
                new XmlInterpreter(new ConfigResource("castle"))
            );

            // Each controller is registered in code and named by its full type name, so
            // controllers with the same short name in different namespaces get distinct names.
            var controllerTypes = from t in Assembly.GetExecutingAssembly().GetTypes()
                                  where typeof(IController).IsAssignableFrom(t)
                                  select t;

            foreach (var t in controllerTypes)
                container.Register(Component.For(t).Named(t.FullName).LifestyleTransient());
        }

        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            // No controller type means no such controller: the base class answers 404.
            if (controllerType == null)
            {
                return base.GetControllerInstance(requestContext, controllerType);
            }
            return (IController)container.Resolve(controllerType);
        }

        // The container tracks each disposable controller it builds until it is released.
        public override void ReleaseController(IController controller)
        {
            container.Release(controller);
        }
    }
}
