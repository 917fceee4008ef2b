// Test helpers: the stand-in started with QualityData.xml, and a way to call the quality API's
// wrappers that take dozens of arguments by naming only the ones a test sets.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.ServiceModel.Configuration;
using MesServer.Testing;
using Xunit;

namespace QualityAPI.Tests
{
    /// <summary>
    /// The stand-in with the rows of QualityData.xml, started on the port of the client endpoint
    /// BasicHttpBinding_IContract of this assembly's config file (127.0.0.1), where
    /// QualityAPIClient finds its quality service.
    /// </summary>
    public class QualityServerFixture : MesServerFixture
    {
        public QualityServerFixture()
            : base(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "QualityData.xml"),
                   ((ClientSection)ConfigurationManager.GetSection("system.serviceModel/client")).Endpoints
                       .Cast<ChannelEndpointElement>().Single(e => e.Name == "BasicHttpBinding_IContract").Address.Port)
        {
        }
    }

    [CollectionDefinition(Name)]
    public class QualityCollection : ICollectionFixture<QualityServerFixture>
    {
        public const string Name = "Quality";
    }

    public static class Api
    {
        /// <summary>
        /// Calls the static method of that name with the most parameters: the arguments that
        /// <paramref name="args"/> names as given, every other one null or its type's default.
        /// Returns every argument by name after the call, so out and ref values can be read, and
        /// the return value as "return".
        /// </summary>
        public static Dictionary<string, object> Call(Type type, string method, object args)
        {
            MethodInfo info = type.GetMethods().Where(m => m.Name == method).OrderByDescending(m => m.GetParameters().Length).First();
            ParameterInfo[] parameters = info.GetParameters();
            PropertyInfo[] given = args.GetType().GetProperties();
            Assert.Empty(given.Select(p => p.Name).Except(parameters.Select(p => p.Name)));
            object[] values = parameters.Select(p =>
            {
                PropertyInfo value = given.FirstOrDefault(g => g.Name == p.Name);
                Type t = p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
                return value != null ? value.GetValue(args) : t.IsValueType ? Activator.CreateInstance(t) : null;
            }).ToArray();
            object result = null;
            try
            {
                result = info.Invoke(null, values);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            Dictionary<string, object> all = parameters.Select((p, i) => new { p.Name, Value = values[i] }).ToDictionary(a => a.Name, a => a.Value);
            all["return"] = result;
            return all;
        }
    }
}
