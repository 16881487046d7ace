namespace CinemaDirector
{
	using System;

	/// <summary>
	/// Provides a reference of property types that can be targeted, thereby allowing for a well defined subset of properties to be targeted.
	/// </summary>
	public enum PropertyTypeInfo
	{
		/// <summary>
		/// <para>Specifies the affected property is a color object.</para>
		/// <para>Classes that affect property type: PropertySetColorWeb.</para>
		/// </summary>
		Color,
		
		/// <summary>
		/// <para>Specifies the affected property is a decimal (double) object.</para>
		/// <para>Classes that can affect this property type: PropertySetDouble.</para>
		/// </summary>
		Double,

		/// <summary>
		/// <para>Specifies the affected property is a decimal (float) object.</para>
		/// <para>Classes that can affect this property type: PropertySetFloat.</para>
		/// </summary>
		Float,
		
		/// <summary>
		/// <para>Specifies the affected property is a number (integer) object.</para>
		/// <para>Classes that can affect this property type: PropertySetInt.</para>
		/// </summary>
		Int,

		/// <summary>
		/// <para>Specifies the affected property is a number (long integer) object.</para>
		/// <para>Classes that can affect this property type: PropertySetLong.</para>
		/// </summary>
		Long,

		/// <summary>
		/// Specifies the affected property does not have a valid type.
		/// </summary>
		None,

		/// <summary>
		/// Specifies the affected property is a Quaternion (Euler angle serialized to Quaternion) object.
		/// </summary>
		Quaternion,

		/// <summary>
		/// Specifies the affected property is a Vector2.
		/// </summary>
		Vector2,

		/// <summary>
		/// Specifies the affected property is a Vector3.
		/// </summary>
		Vector3,

		/// <summary>
		/// Specifies the affected property is a Vector4.
		/// </summary>
		Vector4
	}
}
