/*
 * Checks the TelveRel container and event aggregator. IocContainer.Current stores an instance or a
 * factory under a type and a tag, and resolves them again. EventAggregator delivers a published
 * message only to subscribers whose IHandle<T> accepts it.
 */
using System;
using TelveRel;
using Xunit;

namespace DortaLix.Tests
{
    public class TelveRelTests
    {
        private interface IServicioPrueba { }
        private class ServicioPrueba : IServicioPrueba { }

        [Fact]
        public void Container_ResolvesWhatWasRegistered_ByTypeAndTag()
        {
            // The two objects are distinct, so Assert.Same shows that each tag returns its own
            // registration.
            var uno = new ServicioPrueba();
            var otro = new ServicioPrueba();
            IocContainer.Current.Register<IServicioPrueba>(uno, "container-uno");
            // A factory registration resolves to the very object the factory returns.
            IocContainer.Current.Register<IServicioPrueba>(() => otro, "container-otro");

            Assert.Same(uno, IocContainer.Current.Resolve<IServicioPrueba>("container-uno"));
            Assert.Same(otro, IocContainer.Current.Resolve<IServicioPrueba>("container-otro"));
            // An unknown tag throws NullReferenceException, and reusing a tag throws
            // ArgumentException, so each tag can be registered once.
            Assert.Throws<NullReferenceException>(() => IocContainer.Current.Resolve<IServicioPrueba>("container-nada"));
            Assert.Throws<ArgumentException>(() => IocContainer.Current.Register<IServicioPrueba>(otro, "container-uno"));
        }

        private class MensajeA { }
        private class MensajeB { }
        private class MensajeA2 : MensajeA { }

        private class Suscriptor : IHandle<MensajeA>, IHandle<MensajeB>
        {
            public int A, B;
            public void Handle(MensajeA message) { A++; }
            public void Handle(MensajeB message) { B++; }
        }

        private class SoloB : IHandle<MensajeB>
        {
            public int B;
            public void Handle(MensajeB message) { B++; }
        }

        [Fact]
        public void EventAggregator_ReachesOnlyHandlersOfThePublishedType()
        {
            var aggregator = new EventAggregator();
            var ambos = new Suscriptor();
            var soloB = new SoloB();
            aggregator.Subscribe(ambos);
            aggregator.Subscribe(soloB);

            // MensajeA2 derives from MensajeA, so it reaches Handle(MensajeA) only: A becomes 1,
            // while both B counters stay 0.
            aggregator.Publish(new MensajeA2());

            Assert.Equal(1, ambos.A);
            Assert.Equal(0, ambos.B);
            Assert.Equal(0, soloB.B);
            Assert.False(aggregator.HandlerExistsFor(typeof(string)));

            // After Unsubscribe, only SoloB counts the MensajeB.
            aggregator.Unsubscribe(ambos);
            aggregator.Publish(new MensajeB());
            Assert.Equal(0, ambos.B);
            Assert.Equal(1, soloB.B);
        }
    }
}
