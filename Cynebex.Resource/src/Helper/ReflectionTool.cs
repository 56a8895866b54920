/*
 * Resolves types and creates objects at runtime from names given as strings, through reflection.
 * The CreateInstance overloads and GetType join the parts into an assembly-qualified or
 * namespace-qualified name and resolve it. createObjectInstance first tries the name in the
 * current context, then loads each DLL beside the executing assembly through getObjectType until
 * one defines the type. The class keeps no state, so every call resolves the name again.
 */
using System;
using System.Reflection;
using System.IO;

namespace Cynebex.Resource.Helper
{
    public class ReflectionTool
    {
        /// <summary>
        /// 无参数创建一个对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fullName">完整类名,带命名空间</param>
        /// <param name="assemblyName">类库名称</param>
        /// <returns></returns>
        public static T CreateInstance<T>(string fullName, string assemblyName)
        {
            // Type.GetType loads the assembly named after the comma, so ("A.B.C", "Lib") resolves
            // "A.B.C,Lib"; passing true lets Activator use a non-public parameterless constructor.
            return (T)Activator.CreateInstance(Type.GetType(fullName + "," + assemblyName), true);
        }

        /// <summary>
        /// 获取类型
        /// </summary>
        /// <param name="fullName">类名带命名空间</param>
        /// <param name="assemblyName">类库名</param>
        /// <returns></returns>
        public static Type GetType(string fullName, string assemblyName)
        {
            // Type.GetType(string) returns null rather than throwing when the type or its assembly
            // cannot be found.
            return Type.GetType(fullName + "," + assemblyName);
        }

        /// <summary>
        /// 涉及反射的可能报错的方法
        /// 创建对象实例
        /// </summary>
        /// <param name="T">准备要创建的对象的类型</param>
        /// <param name="assemblyName">类所在程序集</param>
        /// <param name="nameSpace">类所在的命名空间</param>
        /// <param name="className">类名称</param>
        /// <returns>类型实例</returns>
        public static T CreateInstance<T>(string assemblyName, string nameSpace, string className)
        {
            // Any failure, whether the assembly is not found, the constructor throws or the result
            // cannot be cast to T, is caught and turned into default(T), which is null for
            // reference types.
            try
            {
                string fullName = nameSpace + "." + className;//命名空间.类型名
                Assembly assemb = Assembly.Load(assemblyName);//加载类型
                // Assembly.CreateInstance returns null when the assembly has no type with that
                // name, so a wrong class name also yields null.
                return (T)assemb.CreateInstance(fullName);//根据类型名，返回来的一个类型为T应用，并强制转换
            }
            catch
            {
                return default(T);
            }

        }
        /// <summary>
        /// 放射创建对象实例.
        /// 遍历所有dll,找到找个类并创建对象.
        /// </summary>
        /// <param name="objFullName">想要创建实例的类(命名空间+类名)-->全名</param>
        /// <returns></returns>
        public static object createObjectInstance(string objFullName)
        {
            /**0.查询当前程序执行所在路径-->执行文件同级目录*/
            String strWorkDir = Assembly.GetExecutingAssembly().Location;//获取当前执行文位置
            // Cuts the path at its last backslash to keep only the directory, so
            // "C:\app\Cynebex.Resource.dll" becomes "C:\app".
            strWorkDir = strWorkDir.Substring(0, strWorkDir.LastIndexOf('\\'));

            DirectoryInfo folder = new DirectoryInfo(strWorkDir);//文件夹
            /**1.获取文件夹下所有dll*/
            FileInfo[] dllFiles = folder.GetFiles("*.dll");
            /**2.创建对象实例
             *    2.1先找一找 工程本身类库总是否存在
             *    2.2遍历所有dll，存在就放回，使用结果.
             * **/
            Type objType = Type.GetType(objFullName);//先试图再现有类库中获取类型
            // Without an assembly in the name, Type.GetType searches only the calling assembly and
            // the core library, so types defined in other DLLs fall through to the directory scan.
            if (objType == null)
            {
                // The first DLL that defines the name wins, so the order GetFiles returns decides
                // which one is used when several define the same full name.
                foreach (FileInfo file in dllFiles)
                {
                    try
                    {
                        objType = getObjectType(file.FullName, objFullName);//查找dll
                    }
                    catch (BadImageFormatException)
                    {
                        // Files that are not .NET assemblies raise BadImageFormatException and are
                        // skipped; other load errors reach the caller.
                        continue;
                    }
                    if (objType != null)
                    {
                        break;
                    }
                }
            }

            if (objType == null)
            {
                return null;
            }
            else
            {
                // The found type must have a public parameterless constructor.
                return Activator.CreateInstance(objType);//创建对象实例并返回
            }
        }
        /// <summary>
        /// 加载dll，并获取里面指定类型
        /// </summary>
        /// <param name="dllFile">dll文件名，最好是绝对路径</param>
        /// <param name="objFullName">类型名。名称空间+类名</param>
        /// <returns></returns>
        private static Type getObjectType(String dllFile, String objFullName)
        {
            // LoadFile loads the assembly from its exact path into the process, and it stays
            // loaded whether or not the type is found in it.
            Assembly assemObj = Assembly.LoadFile(dllFile);//加载dll文件
            Type desType = assemObj.GetType(objFullName);//获取指定类型
            if (desType != null)
            {
                Console.WriteLine("find obj in dll[" + dllFile + "]");
                return desType;
            }
            else
            {
                return null;
            }
        }
    }
}
