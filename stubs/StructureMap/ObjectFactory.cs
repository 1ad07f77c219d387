// Stand-in for StructureMap's static ObjectFactory, which the served StructureMap 4.7.1 no longer has:
// one static Container of StructureMap 4.7.1 behind the members the code calls.
using System;

namespace StructureMap
{
    public static class ObjectFactory
    {
        private static Container _container = new Container();

        public static void Initialize(Action<ConfigurationExpression> action)
        {
            _container = new Container(action);
        }

        public static void Configure(Action<ConfigurationExpression> action)
        {
            _container.Configure(action);
        }

        public static T GetInstance<T>()
        {
            return _container.GetInstance<T>();
        }
    }
}
