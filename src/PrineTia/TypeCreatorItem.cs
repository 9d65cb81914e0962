/*
 * Holds one binding whose keys are types or sample objects and whose value can become a singleton
 * or a fixed value; SetValue checks a value against every key before storing it through the
 * inherited To.
 */
using System;
using System.Reflection;

namespace PrineTia
{
    /*                                                     
     * 类型创建项关键类
     * 引用类型，也可以为值类型处理所提供的包装类, 用作对 实例化项以及值类型的包装
     * 
     * */
    public class TypeCreatorItem: BindChild<TypeCreatorItem>
    {
        //*****************************************Item Property*****************************************************//
        public ValueEnum type {get; protected set; }


        //*****************************************Item Constructor*****************************************************//

        public TypeCreatorItem()
        {
            // One value and an array of keys per item, matching the object[] cast that SetValue
            // applies to key.
            valueContainerEnum = Value.ContainerEnum.One;
            keyContainerEnum = Value.ContainerEnum.Array;
        }    
        

        //*****************************************Item Method*******************************************************//

        public override object value
        {
            get
            {
                return base.value;
            }
        }

        public TypeCreatorItem ToSingleton()
        {
            // An item fixed to a value stays fixed; otherwise it is marked as a singleton and the
            // _resoler callback, if set, is notified.
            if(this.type == ValueEnum.Value)
            {
                return this;
            }

            this.type = ValueEnum.Singleton;

            if(_resoler != null)
            {
                _resoler(this);
            }

            return this;
        }

        public TypeCreatorItem ToValue(object value)
        {
            this.type = ValueEnum.Value;
            this.SetValue(value);

            return this;
        }

        public TypeCreatorItem SetValue(object value)
        {
            // A null value throws here, before any key is checked.
            var valueType = value.GetType();
            var keys = key as object[];

            for(int i=0,l= keys.Length; i < l; i++)
            {
                var k = keys[i];
                // A key that is a Type is used as is, and any other key is used by its runtime
                // type; a key of typeof(IList) accepts a List<int> value, and a key the value's
                // type does not fit throws.
                var t = k is Type ? k as Type : k.GetType();
                if (!t.IsAssignableFrom(valueType))
                {
                    throw new Exception("设定值不是绑定类型的实例或派生实例");
                }
            }

            To(value);

            return this;
        }
    }
}
