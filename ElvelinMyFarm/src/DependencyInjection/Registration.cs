/*
 * Autofac module that registers the game's layers, services, builders and entities. Types marked
 * SingleInstance are created once and then shared by everything that resolves them. Types without
 * it, such as the builders, TouchMoveObjectService and BaloonKidService, get a fresh instance on
 * each resolve.
 */
using Elvelin.MyFarm.Entities;
using Elvelin.MyFarm.Factories;
using Elvelin.MyFarm.Language;
using Elvelin.MyFarm.Touch;
using Autofac;
using EventAggregatorPortable;

namespace Elvelin.MyFarm.DependencyInjection
{
    public class Registration : Module
    {
        /// <summary>
        /// GameLayer has its properties injected after it is built, with circular dependencies
        /// allowed. This lets it take services that themselves depend on GameLayer.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            //GameLayer
            builder.RegisterType<GameLayer>().As<GameLayer>().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies).SingleInstance();

            builder.RegisterType<MenuLayer>().As<MenuLayer>().SingleInstance();
            builder.RegisterType<MenuExitLayer>().As<MenuExitLayer>().SingleInstance();
            builder.RegisterType<MenuLanguageLayer>().As<MenuLanguageLayer>().SingleInstance();

            builder.RegisterType<WalkingAnimalsService>().As<WalkingAnimalsService>().SingleInstance();
            // Not a singleton, so each resolve gives a new builder.
            builder.RegisterType<WalkingAnimalsBuilder>().AsSelf();

            builder.RegisterType<CloudFactory>().As<CloudFactory>().SingleInstance();

            // Registers the existing static EventAggregator.Instance. Injected IEventAggregator
            // users therefore share the same aggregator as code that reads
            // EventAggregator.Instance directly, such as BoxRemoval and ShowMenuButton.
            builder.RegisterInstance<IEventAggregator>(EventAggregator.Instance);

            builder.RegisterType<DayTimeService>().As<DayTimeService>().SingleInstance();
            builder.RegisterType<TouchService>().As<TouchService>().SingleInstance();
            builder.RegisterType<DynamicFlyingObjectService>().As<DynamicFlyingObjectService>().SingleInstance();
            builder.RegisterType<DynamicFlyingObjectBuilder>().As<DynamicFlyingObjectBuilder>();

            builder.RegisterType<DynamicLandObjectService>().AsSelf().SingleInstance();
            builder.RegisterType<DynamicLandObjectBuilder>().AsSelf();

            builder.RegisterType<ScheduledObjectService>().AsSelf().SingleInstance();

            builder.RegisterType<AdsService>().AsSelf().SingleInstance();
            builder.RegisterType<ScheduledObjectBuilder>().AsSelf();

            builder.RegisterType<TreeWithFruits>().As<TreeWithFruits>().SingleInstance();
            builder.RegisterType<BaloonBox>().As<BaloonBox>().SingleInstance();

            builder.RegisterType<ToastService>().As<ToastService>().SingleInstance();

            builder.RegisterType<Scheduler>().As<Scheduler>().SingleInstance();

            builder.RegisterType<LanguageService>().AsSelf().SingleInstance();

            // Also not shared: each resolve gets its own instance.
            builder.RegisterType<TouchMoveObjectService>().AsSelf();

            builder.RegisterType<BaloonKidService>().AsSelf();

            builder.RegisterType<TouchInteractionService>().As<TouchInteractionService>().SingleInstance();

        }

    }
}
