/// <summary>
/// Wraps a value and raises ValueChanged with the old and new values only when an assignment
/// differs, checked by null tests and then Equals on the stored value. Construction sets the value
/// without raising the event, and the implicit conversion returns value.
/// </summary>
public class ObservedValue<T> {
    public delegate void OnValueChanged(T oldValue, T newValue);
    public event OnValueChanged ValueChanged;

    private T previousValue;
    private T internalValue;

    public T value {
        get { return internalValue; }
        set {
            bool changed = (internalValue == null && value != null) || (internalValue != null && value == null) || (internalValue != null && !internalValue.Equals(value));

            if (changed) {
                previousValue = internalValue;
                internalValue = value;
                if (ValueChanged != null)
                    ValueChanged(previousValue, internalValue);
            }
        }
    }

    public static implicit operator T(ObservedValue<T> t) { return t.value; }

    public ObservedValue() : this(default(T)) { }

    public ObservedValue(T value) {
        previousValue = internalValue = value;
    }
}
