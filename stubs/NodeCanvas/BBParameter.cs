// Stand-in for NodeCanvas's BBParameter: a task's value, its own or, when it has a name, the blackboard variable of that name.
namespace NodeCanvas.Framework
{
    public abstract class BBParameter
    {
        public string name;
        public IBlackboard bb;

        protected bool bound => bb != null && !string.IsNullOrEmpty(name);
    }

    public class BBParameter<T> : BBParameter
    {
        private T _value;

        public T value
        {
            get
            {
                return bound ? bb.GetValue<T>(name) : _value;
            }
            set
            {
                if (bound)
                {
                    bb.SetValue(name, value);
                }
                else
                {
                    _value = value;
                }
            }
        }

        public bool isNull
        {
            get
            {
                object current = value;
                return current == null || current is UnityEngine.Object o && o == null;
            }
        }

        public override string ToString()
        {
            return !string.IsNullOrEmpty(name) ? "$" + name : isNull ? "NULL" : value.ToString();
        }

        public static implicit operator BBParameter<T>(T value)
        {
            return new BBParameter<T> { value = value };
        }
    }
}
