/*
 * Loads the plug-in assembly named by the context and picks the first type in it that implements
 * IDataHelperFactory. It creates that type with its parameterless constructor and lets it build
 * the DataHelperBase, passing the context through.
 */
using System;
using System.IO;
using System.Reflection;

namespace Melralia.BravoVex.Erpu.ConnectLib
{
    class DataHelperFactory
    {
        internal DataHelperBase CreateInstance(DataHelperContext context)
        {
            // The plug-in file name is built from DatabaseCallType. For example, "Ms" gives
            // Melralia.BravoVex.Erpu.ConnectLib.Ms.dll under StartupPath.
            string assemblyFile = Path.Combine(context.StartupPath, string.Format("Melralia.BravoVex.Erpu.ConnectLib.{0}.dll", context.DatabaseCallType));

            // A missing file fails here, naming the file, rather than at the first data call.
            if (!File.Exists(assemblyFile))
                throw new FileNotFoundException("Plug-in not found.", assemblyFile);

            Assembly assembly = Assembly.LoadFile(assemblyFile);

            IDataHelperFactory dataHelperFactory = null;

            Type[] types = assembly.GetTypes();
            foreach (Type type in types)
            {
                // Matches interfaces by full-name string rather than by Type identity, so an
                // IDataHelperFactory with the same full name is accepted whichever loaded assembly
                // it comes from.
                TypeFilter filter = new TypeFilter(delegate(Type typeObj, Object criteriaObj)
                {
                    if (typeObj.ToString().Equals(criteriaObj.ToString()))
                        return true;
                    else
                        return false;
                });

                Type[] interfaces = type.FindInterfaces(filter, typeof(IDataHelperFactory).FullName);

                if (interfaces.Length == 0)
                    continue;

                // Activator needs a public parameterless constructor; after the break, later
                // matching types are ignored.
                dataHelperFactory = Activator.CreateInstance(type) as IDataHelperFactory;
                break;
            }

            // When no type matched, dataHelperFactory is still null and this line throws
            // NullReferenceException.
            return dataHelperFactory.CreateInstance(context);
        }

        private bool InterfaceFilter(Type typeObj, Object criteriaObj)
        {
            if (typeObj.ToString().Equals(criteriaObj.ToString()))
                return true;
            else
                return false;
        }
    }
}
