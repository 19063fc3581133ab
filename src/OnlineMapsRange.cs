/// <summary>
/// Диапазон
/// </summary>
public class OnlineMapsRange
{
    /// <summary>
    /// Минимум
    /// </summary>
    public int min = int.MinValue;

    /// <summary>
    /// Максимум
    /// </summary>
    public int max = int.MaxValue;

    /// <summary>
    /// Конструктор
    /// </summary>
    public OnlineMapsRange()
    { }

    /// <summary>
    /// Конструктор
    /// </summary>
    /// <param name="min">Минимум</param>
    /// <param name="max">Максимум</param>
    public OnlineMapsRange(int min, int max)
    {
        // The bounds are stored as given, so if min is greater than max, InRange returns false for
        // every value.
        this.min = min;
        this.max = max;
    }

    /// <summary>
    /// Проверяет, находится ли число в заданном диапазоне
    /// </summary>
    /// <param name="value">Значение</param>
    /// <returns>True - если в диапазоне, False - если выходит за границы диапазона</returns>
    public bool InRange(int value)
    {
        // Both bounds are inclusive, and the default range accepts every int.
        return value >= min && value <= max;
    }

    /// <summary>
    /// Обновляет значения диапазона
    /// </summary>
    /// <param name="newMin">Минимум</param>
    /// <param name="newMax">Максимум</param>
    /// <returns>True - если значени изменились, False - если не изменились</returns>
    public bool Update(int newMin, int newMax)
    {
        bool changed = false;

        // Each bound is compared on its own, so true means at least one bound changed. For
        // example, Update(0, 10) on a range of 0..5 returns true.
        if (newMin != min)
        {
            min = newMin;
            changed = true;
        }

        if (newMax != max)
        {
            max = newMax;
            changed = true;
        }

        return changed;
    }

    /// <summary>
    /// Конвертирует диапазон в строку
    /// </summary>
    /// <returns>Строка</returns>
    public override string ToString()
    {
        return string.Format("Min: {0}, Max: {1}", min, max);
    }
}
