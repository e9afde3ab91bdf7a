// Stand-in for the XAML parser of the Windows UI platform, which can't run here: it turns XAML
// into the stand-in objects as ../shared/DESIGN.md "Loading XAML" says. Attributes and property
// elements that have no stand-in member (layout and styling that only a renderer reads) are skipped.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Markup
{
    internal sealed class XamlLoader
    {
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        /// <summary>The object whose XAML this is: it gets the x:Name fields and handles the events.</summary>
        private readonly object component;

        internal XamlLoader(object component)
        {
            this.component = component;
        }

        /// <summary>Builds an element under parent, which also starts the resource lookup.</summary>
        internal object Build(XElement element, FrameworkElement parent)
        {
            if (element.Name.LocalName == nameof(DataTemplate))
            {
                return new DataTemplate(this, element.Elements().Single(), parent);
            }
            var type = FindType(element.Name.LocalName) ?? throw new InvalidOperationException("No stand-in for the XAML element " + element.Name.LocalName);
            var result = Activator.CreateInstance(type);
            if (result is FrameworkElement framework)
            {
                framework.Parent = parent;
            }
            Fill(result, element, parent);
            return result;
        }

        /// <summary>Sets the target's attributes, property elements and content from the element.</summary>
        internal void Fill(object target, XElement element, FrameworkElement parent)
        {
            var scope = target as FrameworkElement ?? parent;
            foreach (var attribute in element.Attributes())
            {
                var name = attribute.Name.LocalName;
                if (attribute.Name == X + "Name")
                {
                    component.GetType().GetField(attribute.Value, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(component, target);
                    ((FrameworkElement)target).Name = attribute.Value;
                }
                else if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None)
                {
                }
                else if (name.Contains('.'))
                {
                    SetAttached(target, name, attribute.Value);
                }
                else if (target.GetType().GetEvent(name) is EventInfo handled)
                {
                    handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, attribute.Value));
                }
                else if (target.GetType().GetProperty(name) is PropertyInfo property)
                {
                    SetValue(target, property, attribute.Value, scope);
                }
            }
            foreach (var child in element.Elements())
            {
                var name = child.Name.LocalName;
                var dot = name.IndexOf('.');
                var contentName = target.GetType().GetCustomAttribute<ContentPropertyAttribute>(true)?.Name;
                var property = target.GetType().GetProperty(dot < 0 ? contentName ?? "" : name.Substring(dot + 1));
                foreach (var item in property == null ? Enumerable.Empty<XElement>() : dot < 0 ? new[] { child } : child.Elements())
                {
                    Put(target, property, Build(item, scope), (string)item.Attribute(X + "Key"));
                }
            }
        }

        private static void Put(object target, PropertyInfo property, object value, string key)
        {
            if (key != null)
            {
                ((IDictionary)property.GetValue(target))[key] = value;
            }
            else if (property.CanWrite)
            {
                property.SetValue(target, value);
            }
            else
            {
                ((IList)property.GetValue(target)).Add(value);
            }
        }

        /// <summary>Owner.Property calls Owner.SetProperty where the stand-in has it.</summary>
        private static void SetAttached(object target, string name, string text)
        {
            var parts = name.Split('.');
            var setter = FindType(parts[0])?.GetMethod("Set" + parts[1]);
            setter?.Invoke(null, new[] { target, Convert(text, setter.GetParameters()[1].ParameterType) });
        }

        private static void SetValue(object target, PropertyInfo property, string text, FrameworkElement scope)
        {
            if (!text.StartsWith("{"))
            {
                property.SetValue(target, Convert(text, property.PropertyType));
                return;
            }
            var words = text.Trim('{', '}').Split(new[] { ' ' }, 2);
            // Only a bare path after Binding works here. The platform also takes Path=, Mode= and
            // other settings, which this stub reads as part of the property name, so the bound
            // value comes out null.
            if (words[0] == "Binding")
            {
                ((FrameworkElement)target).Bind(property, words[1]);
            }
            else if (words[0] == "StaticResource")
            {
                property.SetValue(target, FindResource(scope, words[1]));
            }
            // ThemeResource names a theme's brush, which only a renderer reads.
        }

        private static object FindResource(FrameworkElement scope, string key)
        {
            for (var element = scope; element != null; element = element.Parent)
            {
                if (element.Resources.TryGetValue(key, out var value))
                {
                    return value;
                }
            }
            throw new InvalidOperationException("No resource " + key);
        }

        private static object Convert(string text, Type type)
        {
            if (type == typeof(double))
            {
                return double.Parse(text, CultureInfo.InvariantCulture);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(text);
            }
            if (type == typeof(Brush))
            {
                // Only a colour that the Colors stub defines becomes a brush here, while the
                // platform's parser also takes hex forms such as #FF008000.
                return new SolidColorBrush((Color)typeof(Colors).GetProperty(text).GetValue(null));
            }
            return text;
        }

        /// <summary>The default XAML namespace stands for the platform's Windows.UI.Xaml namespaces.</summary>
        private static Type FindType(string name)
        {
            return typeof(UIElement).Assembly.GetExportedTypes()
                .FirstOrDefault(type => type.Name == name && type.Namespace.StartsWith("Windows.UI.Xaml"));
        }
    }
}
