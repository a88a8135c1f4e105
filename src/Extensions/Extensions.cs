using System.Linq.Expressions;
using System.Net.Http.Headers;
using System.Text;

namespace BackendLauncher.Extensions;

/// <summary>
/// This class contains methodes used at different places in this program.
/// </summary>
internal static class Extensions
{
    /// <summary>
    /// Remove all items from the specific ListView group.
    /// </summary>
    public static void ClearGroup(this ListView listView, int groupIndex)
    {
        // Items are copied to an array first because removing them from the ListView changes the
        // group's collection during enumeration.
        var items = listView.Groups[groupIndex].Items.OfType<ListViewItem>().ToArray();
        // A selected item is deselected before the update: the selection change may focus the
        // list, and Mono then looks items up by a display order it renews only after EndUpdate.
        foreach (var item in items)
            item.Selected = false;
        // Mono keeps the focused item's display index while items are removed, and then fails on
        // it; with no focused item there is no index to go stale.
        if (listView.FocusedItem != null)
            listView.FocusedItem.Focused = false;
        // BeginUpdate and EndUpdate suppress repainting between removals.
        listView.BeginUpdate();
        foreach (var item in items)
        {
            listView.Items.Remove(item);
        }
        listView.EndUpdate();
    }

    /// <summary>
    /// Creates a data binding between a control property and a data source property.
    /// This method simplifies the process of binding control properties to data source properties
    /// in Windows Forms applications.
    /// </summary>
    /// <typeparam name="TControl">Type of the control that inherits from Control</typeparam>
    /// <typeparam name="TSource">Type of the data source object containing the property to bind to</typeparam>
    /// <typeparam name="TProperty">Type of the property being bound (must be the same for both control and data source)</typeparam>
    /// <param name="control">The control whose property will be bound</param>
    /// <param name="controlProperty">Expression specifying which control property to bind to (e.g., c => c.Text)</param>
    /// <param name="dataSource">The object instance containing the property to bind to</param>
    /// <param name="dataProperty">Expression specifying which data source property to bind from (e.g., d => d.CustomerName)</param>
    /// <param name="updateMode">Determines when data is updated between control and source (defaults to PropertyChanged)</param>
    /// <exception cref="ArgumentException">Thrown when property names cannot be determined from expressions</exception>
    public static void BindProperty<TControl, TSource, TProperty>(
        this TControl control,
        Expression<Func<TControl, TProperty>> controlProperty,
        TSource dataSource,
        Expression<Func<TSource, TProperty>> dataProperty,
        DataSourceUpdateMode updateMode = DataSourceUpdateMode.OnPropertyChanged)
        where TControl : Control
    {
        string? controlPropertyName = GetPropertyName(controlProperty);
        string? dataPropertyName = GetPropertyName(dataProperty);
        // Expressions that are not a plain member access, e.g. a method call, give a null name and
        // throw here.
        ArgumentException.ThrowIfNullOrWhiteSpace(controlPropertyName, nameof(controlProperty));
        ArgumentException.ThrowIfNullOrWhiteSpace(dataPropertyName, nameof(dataProperty));

        // A control property may hold only one binding, so an existing one is removed before
        // adding the new one.
        Binding? existingBinding = control.DataBindings[controlPropertyName];
        if (existingBinding != null)
        {
            control.DataBindings.Remove(existingBinding);
        }

        // Formatting is enabled so values are converted between the control and source types.
        control.DataBindings.Add(new Binding(controlPropertyName, dataSource, dataPropertyName, true, updateMode));
    }

    /// <summary>
    /// Get the name of the property from the expression
    /// </summary>
    private static string? GetPropertyName<T, TProperty>(Expression<Func<T, TProperty>> expression)
    {
        return (expression.Body as MemberExpression)?.Member.Name;
    }

    /// <summary>
    /// Replaces an existing item in observable collection
    /// </summary>
    public static void Replace<T>(this System.Collections.ObjectModel.ObservableCollection<T> collection, T oldItem, T newItem)
    {
        // IndexOf uses equality, so the first equal item is replaced; an item not in the
        // collection gives -1 and throws.
        int index = collection.IndexOf(oldItem);
        ArgumentOutOfRangeException.ThrowIfNegative(index, nameof(oldItem)); 
        collection[index] = newItem;
    }

    /// <summary>
    /// This method configures an HTTP client to use Basic Authentication by adding an authorization header.
    /// </summary>
    public static void UseBasicAuth(this HttpClient client, string? userName = null, string? password = null)
    {
        // Null user or password become empty strings, e.g. user "a" with null password encodes
        // "a:".
        string authHeader = Convert.ToBase64String(Encoding.UTF8.GetBytes(userName + ":" + password));
        client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", authHeader);
    }
}
