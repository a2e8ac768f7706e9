/*
 * Builds IMemberData objects from a type name by testing a fixed list of candidate types in order,
 * and for stream input restores the new object's data from the same stream. creationFromStream
 * reads the name, creationFromString walks the candidates through creation<T>, and the first type
 * whose name matches is instantiated. An unmatched name throws rather than returning null. A null
 * Type is the one input that yields null.
 */
using System;
using TelteRen.GameTree.GameObject;
using TelteRen.Level.WebLevels;
using Obbelia.SystemProgram;

namespace TelteRen.Factory
{
    public class AFactoryStream
    {
        public static IMemberData creationFromType(Type type)
        {
            if (type == null)
            {
                return null;
            }
            // A null type returns null here, but an unknown name still throws inside
            // creationFromString.
            return creationFromString(type.FullName);
        }
        public static IMemberData creationFromStream(IStream stream)
        {
            if (stream == null)
                throw new Exception("!!!!stream  неопределен");
            string cn = stream.getTypeName();
            IMemberData obj = creationFromString(cn);
            if (obj == null)
                throw new Exception("!!!!не создан класс для " + cn);
            // The data is read from the stream after getTypeName has already consumed the type
            // name.
            obj.restoreData(stream);
            return obj;
        }
        public static IMemberData creationFromString(string cn)
        {
            IMemberData obj = null;
            // Order matters: once obj is set, every later creation<T> call does nothing, so the
            // first matching type wins.
            creation<ARoot_green>(cn, ref obj);
            creation<ARoot_orange>(cn, ref obj);
            creation<ARoot_pink>(cn, ref obj);
            creation<ARoot_red>(cn, ref obj);
            creation<ARoot_yellow>(cn, ref obj);
            creation<ATree_green>(cn, ref obj);
            creation<ATree_orange>(cn, ref obj);
            creation<ATree_pink>(cn, ref obj);
            creation<ATree_red>(cn, ref obj);
            creation<ATree_yellow>(cn, ref obj);
            creation<ALevel>(cn, ref obj);
            if (obj == null)
                throw new Exception("!!!!не создан класс для " + cn);
            return obj;
        }
        static void creation<T>(string className, ref IMemberData obj) where T : IMemberData, new()
        {
            if (obj == null)
            {
                Type t = typeof(T);
                // A name without a dot, such as "ALevel", is compared with the short type name. A
                // dotted name must equal the full namespace-qualified name exactly.
                string id = className.IndexOf('.') < 0 ? t.Name : t.FullName;
                if (className == id)
                {
                    obj = (IMemberData)Activator.CreateInstance(t);
                }
            }
        }
    }
}
