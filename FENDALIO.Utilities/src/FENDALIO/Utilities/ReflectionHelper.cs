/*
 * Gets and sets a property by name through compiled expression-tree delegates, kept in a singleton
 * that is built on first access to Instance. One delegate is cached for each combination of
 * instance type, property type and property name. The first call for a key builds and compiles the
 * lambda, and later calls reuse it.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace FENDALIO.Utilities {
  public sealed class ReflectionHelper {
	 private static readonly Lazy<ReflectionHelper> Lazy = new Lazy<ReflectionHelper>(() => new ReflectionHelper());
	 public static ReflectionHelper Instance {
		get { return Lazy.Value; }
	 }

	 /// <summary>
	 /// Both caches are keyed by the instance type's full name, TProperty and the property name.
	 /// </summary>
	 private readonly Dictionary<KeyValuePair<string, string>, dynamic> _getters;
	 private readonly Dictionary<KeyValuePair<string, string>, dynamic> _setters;

	 private ReflectionHelper() {
		_getters = new Dictionary<KeyValuePair<string, string>, dynamic>();
		_setters = new Dictionary<KeyValuePair<string, string>, dynamic>();
	 }
	 public TProperty GetPropertyValue<TInstance, TProperty>(TInstance instance, string propertyName) {
		Func<TInstance, TProperty> getter;
		// Example: reading Name as a string on type Ns.Person gives the key
		// ("Ns.Person|System.String", "Name"); reading the same property as object gives a
		// separate key and a separate delegate.
		var key = new KeyValuePair<string, string>(
			typeof(TInstance).FullName + "|" + typeof(TProperty).FullName,
			propertyName);

		if(_getters.ContainsKey(key)) {
		  // The key includes TProperty, so the cached delegate always matches this dynamic cast.
		  getter = _getters[key];
		} else {
		  // An unknown property name makes Expression.Property throw here, before anything is
		  // added to the cache, so a failed call leaves no entry.
		  getter = CreatePropertyGetter<TInstance, TProperty>(propertyName);
		  _getters.Add(key, getter);
		}

		return getter(instance);
	 }
	 public void SetPropertyValue<TInstance, TProperty>(TInstance instance, string propertyName, TProperty value) {
		Action<TInstance, TProperty> setter;
		var key = new KeyValuePair<string, string>(
			typeof(TInstance).FullName + "|" + typeof(TProperty).FullName,
			propertyName);

		if(_setters.ContainsKey(key)) {
		  setter = _setters[key];
		} else {
		  setter = CreatePropertySetter<TInstance, TProperty>(propertyName);
		  _setters.Add(key, setter);
		}

		setter(instance, value);
	 }
	 private Func<TInstance, TProperty> CreatePropertyGetter<TInstance, TProperty>(string propertyName) {
		var param = Expression.Parameter(typeof(TInstance), "i");
		MemberExpression property = Expression.Property(param, propertyName);
		// The conversion lets TProperty differ from the declared type, for example reading an int
		// property as object boxes the value.
		UnaryExpression convert = Expression.Convert(property, typeof(TProperty));
		Expression<Func<TInstance, TProperty>> lambda = Expression.Lambda<Func<TInstance, TProperty>>(convert, param);
		return lambda.Compile();
	 }
	 private Action<TInstance, TProperty> CreatePropertySetter<TInstance, TProperty>(string propertyName) {
		var targetType = typeof(TInstance);
		var instance = Expression.Parameter(targetType, "i");
		var value = Expression.Parameter(typeof(TProperty), propertyName);
		MemberExpression member = Expression.Property(instance, propertyName);
		// The TProperty value is cast to the property's declared type, so object can be passed for
		// a string property; a value of the wrong runtime type throws InvalidCastException when
		// the setter runs.
		UnaryExpression valueCast = Expression.Convert(value, member.Type);
		BinaryExpression expression = Expression.Assign(member, valueCast);
		Expression<Action<TInstance, TProperty>> setterExpression = Expression.Lambda<Action<TInstance, TProperty>>(expression, instance, value);
		return setterExpression.Compile();
	 }
  }
}
