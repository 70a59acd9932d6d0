/*
 * Turns an object graph into a flat DataTable with one row per member or collection item, so a
 * grid can edit the members as text, and builds an object back from such a table.
 * ObjectToDataTable walks public fields and then public properties through getFieldRows and
 * getPropertiesRows. These two call each other recursively and record the depth of each row in the
 * Level column. DataTableToObject creates the target and hands the rows to setObjectMembers, which
 * reads them strictly in order through a row index shared by reference and uses drops in Level to
 * tell where a nested member ends. Text goes back to typed values through stringToType, and
 * isValidValue checks one edited value against its type beforehand.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Reflection;

namespace CyreZo
{
    /// <summary>
    /// Summary description for CustomObjectConverter.
    /// </summary>
    public class CustomObjectConverter
    {
        #region "Error Strings"

        /// <summary>
        /// Error codes used as the message of the ApplicationException that isValidValue throws;
        /// each message text equals its constant's name.
        /// </summary>
        public const String STR_ERR_BOOL = "STR_ERR_BOOL";
        public const String STR_ERR_INT = "STR_ERR_INT";
        public const String STR_ERR_FLOAT = "STR_ERR_FLOAT";
        public const String STR_ERR_ENUM = "STR_ERR_ENUM";
        #endregion

        /// <summary>
        /// Checks whether the value is correct type for the given member or not.
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="typValue"></param>
        /// <returns></returns>
        public static bool isValidValue(string strValue, Type typValue)
        {
            // The result is true when the text fits the type; a failed check never returns false
            // but throws, so callers must catch. Only bool, int, float, double and enum types are
            // checked, and text for any other type, string included, passes as it is.
            bool isValidValue = false;
            try
            {
                object ob;

                // Check if init value is boolen: True or False 
                if (typValue == Type.GetType("System.Boolean"))
                {
                    // The upper-case test accepts the two words in any casing, so "tRuE" passes,
                    // but padded text such as " true" fails even though bool.Parse would accept
                    // it. A null strValue throws NullReferenceException here rather than
                    // STR_ERR_BOOL.
                    if (strValue.ToUpper() != "TRUE" && strValue.ToUpper() != "FALSE")
                        throw new ApplicationException(STR_ERR_BOOL);

                    // The parsed value is not kept; the parse only confirms the text.
                    ob = bool.Parse(strValue);
                }
                    // Check if init value is Integer: [0-9]...
                else if (typValue == Type.GetType("System.Int32"))
                {
                    try
                    {
                        // Every parse failure is mapped to STR_ERR_INT, including null, a decimal
                        // point, or overflow such as "3000000000".
                        ob = int.Parse(strValue);
                    }
                    catch (Exception)
                    {
                        throw new ApplicationException(STR_ERR_INT);
                    }
                }
                    // Check if init value is Float: This is one alternative of int
                else if (typValue == Type.GetType("System.Single"))
                {
                    try
                    {
                        ob = float.Parse(strValue);
                    }
                    catch (Exception )
                    {
                        // Float and double failures share the single STR_ERR_FLOAT code.
                        throw new ApplicationException(STR_ERR_FLOAT);
                    }
                }
                    // Check if init value is Double: This is one alternative of int
                else if (typValue == Type.GetType("System.Double"))
                {
                    try
                    {
                        ob = double.Parse(strValue);
                    }
                    catch (Exception)
                    {
                        throw new ApplicationException(STR_ERR_FLOAT);
                    }
                }
                    // Check if init value is Enumrated: A COM list of keyword 
                else if (typValue.IsEnum)
                {
                    // The text is matched against the declared names, exactly and
                    // case-sensitively. For an enum with a member Red, "Red" passes, while "red"
                    // or the numeric text "0" fails with STR_ERR_ENUM.
                    string[] arrEnum = System.Enum.GetNames(typValue);
                    int i;
                    for (i = 0; i < arrEnum.Length; i++)
                        if (strValue == arrEnum[i])
                            break;

                    // The loop ends with i equal to the name count only when no name matched.
                    if (i == arrEnum.Length)
                        throw new ApplicationException(STR_ERR_ENUM);
                }

                isValidValue = true;
            }
            catch (Exception)
            {
                isValidValue = false;
                // The rethrow passes the original exception to the caller, so the false assigned
                // above never reaches a return.
                throw;
            }

            return isValidValue;
        }

        /// <summary>
        /// Converts the given obect to coressponding datatable, which later can be 
        /// displayed in DataGrid for editing its memembers.
        /// </summary>
        /// <param name="strName"></param>
        /// <param name="objClass"></param>
        /// <returns></returns>
        public static DataTable ObjectToDataTable(String strName, object objClass)
        {
            // strName becomes the table name. Level holds the nesting depth and DataType a type
            // name for Type.GetType. Property holds the member name, or the item's type name for a
            // collection item. Value holds the member's text, or is empty for container rows.
            // Display is not filled by this class.
            DataTable dtClass = new DataTable(strName);
            
            dtClass.Columns.Add("Level", Type.GetType("System.Int32"));
            dtClass.Columns.Add("DataType", Type.GetType("System.String"));
            dtClass.Columns.Add("Property", Type.GetType("System.String"));
            dtClass.Columns.Add("Value", Type.GetType("System.String"));
            dtClass.Columns.Add("Display", Type.GetType("System.String"));
                        
            // Top-level members get Level 0. Example: a field Count = 5 and a field Inner holding
            // an object with a field Id = 7 give the rows (0, System.Int32, Count, 5), (0, Inner's
            // qualified type name, Inner, empty) and (1, System.Int32, Id, 7).
            int intLevel = 0;

            // At every depth the fields come before the properties; setObjectMembers consumes the
            // rows in this order and matches each one to a member by name.
            getFieldRows(objClass, dtClass, intLevel);
            getPropertiesRows(objClass, dtClass, intLevel);

            return dtClass; 
        }

        /// <summary>
        /// converts the given datatable into a corresponing object.
        /// </summary>
        /// <param name="typTarget"></param>
        /// <param name="dtSource"></param>
        /// <returns></returns>
        public static object DataTableToObject(Type typTarget, DataTable dtSource)
        {
            // CreateInstance with a null member name runs the constructor with no arguments,
            // including a non-public one; a type without such a constructor throws
            // MissingMethodException.
            object objClass = typTarget.InvokeMember(null, BindingFlags.DeclaredOnly | 
                                                    BindingFlags.Public | 
                                                    BindingFlags.NonPublic | 
                                                    BindingFlags.Instance | 
                                                    BindingFlags.CreateInstance, null, null, null );
            // intIndex is the row cursor shared by every recursive setObjectMembers call; starting
            // at 0 makes the first row the Level 0 one.
            int intIndex = 0;
            
            // Members that have no row keep the values the constructor gave them.
            setObjectMembers(objClass, dtSource, ref intIndex);
            
            return objClass;
        }


        /// <summary>
        /// Cteates a datable comprising of corresponding field info.
        /// </summary>
        /// <param name="objClass"></param>
        /// <param name="dtClass"></param>
        /// <param name="intLevel"></param>
        private static void getFieldRows(object objClass, DataTable dtClass, int intLevel)
        {
            // intLevel identifies the 'hierarchical structure' of the object in terms of 'depth' it has.
            FieldInfo[] arrFields = objClass.GetType().GetFields();

            // GetFields returns only public fields, inherited and static ones included, so
            // non-public state gets no row. Each field falls into the first matching case: simple
            // value, CollectionBase subclass, other IList, then other class. Value types that are
            // neither primitive nor enum, such as DateTime or decimal, match no case and get no
            // row.
            for (int i = 0; i < arrFields.Length; i++)
            {
                DataRow drCurrentRow;

                // For Primitive types, enums and collection bases fetch the data and insert into datatable.
                if (arrFields[i].FieldType.IsPrimitive || arrFields[i].FieldType == Type.GetType("System.String") || arrFields[i].FieldType.IsEnum )
                {
                    drCurrentRow = dtClass.NewRow();
                    drCurrentRow["Level"] = intLevel;
                    
                    // For Enum, always keep the qaulified datatype to handle the enum type in target.
                    if (arrFields[i].FieldType.IsEnum)
                        drCurrentRow["DataType"] = arrFields[i].FieldType.AssemblyQualifiedName;
                    else
                        drCurrentRow["DataType"] = arrFields[i].FieldType;

                    drCurrentRow["Property"] = arrFields[i].Name;
                    // The value is stored as text through the column's string type; for example,
                    // true becomes "True", which stringToType parses back.
                    drCurrentRow["Value"] = arrFields[i].GetValue(objClass) ;
                    dtClass.Rows.Add(drCurrentRow);
                }
                else
                {
                    // For Collection base objects, create row of type = "collection".
                    // Traverse each element in the collection recursively.
                    if (arrFields[i].FieldType.IsSubclassOf(typeof(System.Collections.CollectionBase)))
                    {
                        object objChild, objItem;

                        drCurrentRow = dtClass.NewRow();
                        drCurrentRow["Level"] = intLevel;
                        
                        // For Collection and List, Keep the datatype as the type of container object to handle
                        // it dynamically.
                        drCurrentRow["DataType"] = arrFields[i].FieldType.AssemblyQualifiedName;
                        drCurrentRow["Property"] = arrFields[i].Name;
                        // A container row has an empty Value, and its contents follow as rows one
                        // level deeper.
                        drCurrentRow["Value"] = "";
                        dtClass.Rows.Add(drCurrentRow);

                        // The collection must not be null, since its Count is read right after the
                        // cast.
                        objChild = objClass.GetType().InvokeMember(arrFields[i].Name, BindingFlags.Instance | 
                            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField, null, objClass, null);

                        System.Collections.CollectionBase cbCollection = (System.Collections.CollectionBase) objChild;

                        for (int j = 0; j < cbCollection.Count; j++)
                        { 
                            // CollectionBase has no public indexer of its own, so each item is
                            // read through the derived collection's indexer, which reflection
                            // names Item; the derived type must declare one that takes an int.
                            objItem = objChild.GetType().InvokeMember( "Item" , BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic , null, objChild , new object[]{j} ) ;
                            // Items must not be null, since their runtime type is read. That
                            // runtime type, not a declared element type, fills DataType and
                            // Property, so a string item's Property is "String".
                            Type typItem = objItem.GetType();
                            
                            if ( typItem.IsPrimitive || typItem == Type.GetType("System.String") || typItem.IsEnum )
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = objItem;
                                dtClass.Rows.Add(drCurrentRow);

                            }
                            else
                            {
                                // A complex item gets a header row at level+1, and its own fields
                                // and properties follow at level+2. For example, items of a Level
                                // 0 collection list their members at Level 2.
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = "";
                                dtClass.Rows.Add(drCurrentRow);

                                // Each recursive call is skipped when the item type has no public
                                // members of that kind.
                                if (typItem.GetFields().Length > 0)
                                    getFieldRows(objItem, dtClass, intLevel + 2);

                                if (typItem.GetProperties().Length > 0)
                                    getPropertiesRows(objItem, dtClass, intLevel + 2);
                            }
                        }
                    }
                    else if (arrFields[i].FieldType.GetInterface("IList", false) != null)
                    {
                        // Any other type with the non-generic IList interface lands here, List<T>
                        // and arrays included; GetInterface matches the name "IList" exactly and
                        // case-sensitively.
                        object objChild, objItem;

                        drCurrentRow = dtClass.NewRow();
                        drCurrentRow["Level"] = intLevel;
                        drCurrentRow["DataType"] = arrFields[i].FieldType.AssemblyQualifiedName;

                        drCurrentRow["Property"] = arrFields[i].Name;
                        drCurrentRow["Value"] = "";
                        dtClass.Rows.Add(drCurrentRow);

                        objChild = objClass.GetType().InvokeMember(arrFields[i].Name, BindingFlags.Instance | 
                            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField, null, objClass, null);

                        System.Collections.ICollection cbCollection =  (System.Collections.ICollection) objChild;

                        for (int j = 0; j < cbCollection.Count; j++)
                        { 
                            // Items are read through the IList indexer; the rows are then built as
                            // in the CollectionBase branch.
                            objItem = ((System.Collections.IList) objChild)[j];
                            Type typItem = objItem.GetType();
                            
                            if ( typItem.IsPrimitive || typItem == Type.GetType("System.String") || typItem.IsEnum )
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = objItem;
                                dtClass.Rows.Add(drCurrentRow);
                            }
                            else
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = "";
                                dtClass.Rows.Add(drCurrentRow);

                                if (typItem.GetFields().Length > 0)
                                    getFieldRows(objItem, dtClass, intLevel + 2);

                                if (typItem.GetProperties().Length > 0)
                                    getPropertiesRows(objItem, dtClass, intLevel + 2);
                            }
                        }
                    }
                    else if (arrFields[i].FieldType.IsClass)
                    {
                        // Any other reference type is treated as a nested object: a header row at
                        // this level, then its members one level deeper.
                        drCurrentRow = dtClass.NewRow();
                        drCurrentRow["Level"] = intLevel;
                        drCurrentRow["DataType"] = arrFields[i].FieldType.AssemblyQualifiedName;

                        drCurrentRow["Property"] = arrFields[i].Name;
                        drCurrentRow["Value"] = "";
                        dtClass.Rows.Add(drCurrentRow);
                        
                        // A null child throws NullReferenceException at GetType, so every nested
                        // object the walk reaches must be set.
                        object objChild = objClass.GetType().GetField(arrFields[i].Name ).GetValue(objClass);
                        // The runtime type is walked, so a derived instance lists the members of
                        // its own type as well.
                        Type typChild = objChild.GetType();

                        if (typChild.GetFields().Length > 0)
                            getFieldRows(objChild, dtClass, intLevel + 1);

                        if (typChild.GetProperties().Length > 0)
                            getPropertiesRows(objChild, dtClass, intLevel + 1);
                    }
                }
            }
        }



        /// <summary>
        /// Cteates a datable comprising of corresponding properties info.
        /// </summary>
        /// <param name="objClass"></param>
        /// <param name="dtClass"></param>
        /// <param name="intLevel"></param>
        private static void getPropertiesRows(object objClass, DataTable dtClass, int intLevel)
        {
            // intLevel identifies the 'hierarchical structure' of the object in terms of 'depth' it has.
            PropertyInfo[] arrProps = objClass.GetType().GetProperties();

            // Does the same as getFieldRows for public properties, with the same cases in the same
            // order and the same Level rules.
            for (int i = 0; i < arrProps.Length; i++)
            {
                DataRow drCurrentRow;

                // For Primitive types, enums and collection bases fetch the data and insert into datatable.
                if (arrProps[i].PropertyType.IsPrimitive || arrProps[i].PropertyType == Type.GetType("System.String") || arrProps[i].PropertyType.IsEnum )
                {
                    drCurrentRow = dtClass.NewRow();
                    drCurrentRow["Level"] = intLevel;

                    // For Enum, always keep the qaulified datatype to handle the enum type in target.
                    if (arrProps[i].PropertyType.IsEnum)
                        drCurrentRow["DataType"] = arrProps[i].PropertyType.AssemblyQualifiedName;
                    else
                        drCurrentRow["DataType"] = arrProps[i].PropertyType;

                    drCurrentRow["Property"] = arrProps[i].Name;
                    // A null index list reads the property as an ordinary, non-indexed one.
                    drCurrentRow["Value"] = arrProps[i].GetValue(objClass, null);
                    dtClass.Rows.Add(drCurrentRow);
                }
                else
                {
                    // For Collection base objects, create row of type = "collection".
                    // Traverse each element in the collection recursively.
                    if (arrProps[i].PropertyType.IsSubclassOf(typeof(System.Collections.CollectionBase)))
                    {
                        object objChild, objItem;

                        drCurrentRow = dtClass.NewRow();
                        drCurrentRow["Level"] = intLevel;
                        
                        // For Collection and List, Keep the datatype as the type of container object to handle
                        // it dynamically.
                        drCurrentRow["DataType"] = arrProps[i].PropertyType.AssemblyQualifiedName;
                        drCurrentRow["Property"] = arrProps[i].Name;
                        drCurrentRow["Value"] = "";
                        dtClass.Rows.Add(drCurrentRow);

                        // The collection is read through its property getter by name, and it must
                        // not be null before its Count is read.
                        objChild = objClass.GetType().InvokeMember(arrProps[i].Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |  
                            BindingFlags.GetProperty, null, objClass, null);

                        System.Collections.CollectionBase cbCollection = (System.Collections.CollectionBase) objChild;

                        for (int j = 0; j < cbCollection.Count; j++)
                        { 
                            objItem = objChild.GetType().InvokeMember( "Item" , BindingFlags.GetProperty  | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic , null, objChild , new object[]{j} ) ;
                            Type typItem = objItem.GetType();
                            
                            if ( typItem.IsPrimitive || typItem == Type.GetType("System.String") || typItem.IsEnum )
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = objItem;
                                dtClass.Rows.Add(drCurrentRow);
                            }
                            else
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = "";
                                dtClass.Rows.Add(drCurrentRow);

                                if (typItem.GetFields().Length > 0)
                                    getFieldRows(objItem, dtClass, intLevel + 2);

                                if (typItem.GetProperties().Length > 0)
                                    getPropertiesRows(objItem, dtClass, intLevel + 2);
                            }
                        }
                    }
                        // For IList objects, create row of type = "List".
                        // Traverse each element in the collection recursively.
                    else if (arrProps[i].PropertyType.GetInterface("IList", false) != null)
                    {
                        object objChild, objItem;

                        drCurrentRow = dtClass.NewRow();
                        drCurrentRow["Level"] = intLevel;
                        drCurrentRow["DataType"] = arrProps[i].PropertyType.AssemblyQualifiedName;

                        drCurrentRow["Property"] = arrProps[i].Name;
                        drCurrentRow["Value"] = "";
                        dtClass.Rows.Add(drCurrentRow);

                        objChild = objClass.GetType().InvokeMember(arrProps[i].Name, BindingFlags.Instance | 
                                                            BindingFlags.Public | 
                                                            BindingFlags.NonPublic | 
                                                            BindingFlags.GetProperty, 
                                                            null,   objClass, null);

                        // ICollection supplies Count and IList supplies the indexer, and a type
                        // that implements IList has both.
                        System.Collections.ICollection cbCollection =  (System.Collections.ICollection) objChild;

                        for (int j = 0; j < cbCollection.Count; j++)
                        { 
                            objItem = ((System.Collections.IList) objChild)[j];
                            Type typItem = objItem.GetType();
                            
                            if ( typItem.IsPrimitive || typItem == Type.GetType("System.String") || typItem.IsEnum )
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = objItem;
                                dtClass.Rows.Add(drCurrentRow);
                            }
                            else
                            {
                                drCurrentRow = dtClass.NewRow();
                                drCurrentRow["Level"] = intLevel + 1;
                                drCurrentRow["DataType"] = typItem.AssemblyQualifiedName;
                                drCurrentRow["Property"] = typItem.Name;
                                drCurrentRow["Value"] = "";
                                dtClass.Rows.Add(drCurrentRow);

                                if (typItem.GetFields().Length > 0)
                                    getFieldRows(objItem, dtClass, intLevel + 2);

                                if (typItem.GetProperties().Length > 0)
                                    getPropertiesRows(objItem, dtClass, intLevel + 2);
                            }
                        }
                    }
                    else if (arrProps[i].PropertyType.IsClass)
                    {
                        drCurrentRow = dtClass.NewRow();
                        drCurrentRow["Level"] = intLevel;
                        drCurrentRow["DataType"] = arrProps[i].PropertyType.AssemblyQualifiedName;

                        drCurrentRow["Property"] = arrProps[i].Name;
                        drCurrentRow["Value"] = "";
                        dtClass.Rows.Add(drCurrentRow);
                        // As with fields, a null property value ends the walk with an exception at
                        // GetType.
                        object objChild = objClass.GetType().GetProperty(arrProps[i].Name ).GetValue(objClass,null);
                        Type typChild = objChild.GetType();

                        if (typChild.GetFields().Length > 0)
                            getFieldRows(objChild, dtClass, intLevel + 1);

                        if (typChild.GetProperties().Length > 0)
                            getPropertiesRows(objChild, dtClass, intLevel + 1);
                    }
                }
            }
        }


        /// <summary>
        /// Sets the Members specified in the reference datatable to the given target object recursively.
        /// </summary>
        /// <param name="objTarget"></param>
        /// <param name="dtSource"></param>
        /// <param name="intIndex"></param>
        private static void setObjectMembers(object objTarget, DataTable dtSource, ref int intIndex)
        {
            // intLevel is the depth this call handles: 0 for the top call, otherwise one more than
            // the row before intIndex, which is the container row the caller stepped past.
            // Example: a list row at index 3 with Level 0 makes a call that starts at index 4
            // handle Level 1.
            int intLevel = intIndex > 0 ? (int) dtSource.Rows[intIndex - 1]["Level"] + 1 : 0;
            // A nested member without rows of its own, such as an empty collection, leaves the
            // next row to the caller.
            if (intIndex < dtSource.Rows.Count && (int) dtSource.Rows[intIndex]["Level"] < intLevel)
            {
                // Stepping back leaves intIndex on the last consumed row, which is where every
                // caller expects it after a nested call. Example: an empty list at row 3 (Level 0)
                // followed by row 4 at Level 0. The nested call computes intLevel 1, sees Level 0,
                // sets intIndex back to 3, and the caller's increment brings it to row 4.
                intIndex = intIndex - 1;
                return;
            }
            // Each pass handles the row at intIndex; after a nested call, intIndex points at the
            // last row that call consumed.
            while (intIndex <= dtSource.Rows.Count - 1 )
            {
                DataRow drCurrentRow = dtSource.Rows[intIndex];

                // The DataType text must resolve to a type, or this call throws; the name match is
                // case-sensitive.
                Type typMember = Type.GetType(  (string) drCurrentRow["DataType"], true, false);


                // Each row is matched by name on the target's runtime type, trying a public field
                // first and then a public property.
                if (objTarget.GetType().GetField((string) drCurrentRow["Property"] ) != null )  // Found field member for current property
                {
                    object objChild;

                    // A simple field's text is parsed by stringToType and written by name through
                    // SetField.
                    if (typMember.IsPrimitive || typMember == Type.GetType("System.String") || typMember.IsEnum )
                    {
                        // A DBNull Value cell, as from a null string member, gives null.
                        string strValue = drCurrentRow["Value"] as string;
                        object objValue = stringToType(typMember, strValue);

                        objChild = objTarget.GetType().InvokeMember((string) drCurrentRow["Property"], 
                                                                    BindingFlags.SetField | 
                                                                    BindingFlags.Instance |
                                                                    BindingFlags.Public |
                                                                    BindingFlags.NonPublic , 
                                                                    null, objTarget , new object[] { objValue } );
                    }
                    else if ( typMember.Namespace == objTarget.GetType().Namespace || objTarget.GetType().GetField((string) drCurrentRow["Property"]).GetValue(objTarget) is System.Collections.IList )
                    {
                        // Complex fields are filled in place, as complex properties are below, and
                        // collection fields get their items back.
                        objChild = objTarget.GetType().InvokeMember( (string) drCurrentRow["Property"], 
                                                                        BindingFlags.Instance | 
                                                                        BindingFlags.Public | 
                                                                        BindingFlags.NonPublic | 
                                                                        BindingFlags.GetField, null, 
                                                                        objTarget, null);
                        // Stepping to the next row before the call makes the row just handled the
                        // container row from which the nested call derives its level.
                        intIndex = intIndex + 1;
                        // The current field value is filled in place and nothing is assigned back,
                        // so the constructor must leave the field non-null.
                        setObjectMembers(objChild, dtSource, ref intIndex);
                    }


                }
                else    // If not property found, search for properties field
                {
                    // An item row of a collection adds its item back to the collection.
                    if (objTarget is System.Collections.IList && !((System.Collections.IList) objTarget).IsFixedSize)
                    {
                        // On a growable list, the row is an item: simple items are parsed and
                        // added directly, while complex ones are built from their member rows
                        // first.
                        if (typMember.IsPrimitive || typMember == Type.GetType("System.String") || typMember.IsEnum )
                            ((System.Collections.IList) objTarget).Add(stringToType(typMember, drCurrentRow["Value"] as string));
                        else
                        {
                            // The item type needs a constructor with no arguments, and the true
                            // argument allows a non-public one. The item is added only after its
                            // member rows are applied, so the list receives it filled.
                            object objItem = Activator.CreateInstance(typMember, true);
                            intIndex = intIndex + 1;
                            setObjectMembers(objItem, dtSource, ref intIndex);
                            ((System.Collections.IList) objTarget).Add(objItem);
                        }
                    }
                    else if (!objTarget.GetType().IsSubclassOf(typeof(System.Collections.CollectionBase)) &&
                        objTarget.GetType().GetProperty((string) drCurrentRow["Property"]) != null)
                    {
                        // For a property row, simple values go through the setter, while complex
                        // ones are filled in place through whatever the getter returns.
                        object objChild;

                        if (typMember.IsPrimitive || typMember == Type.GetType("System.String") || typMember.IsEnum )
                        {
                            string strValue = drCurrentRow["Value"] as string;
                            object objValue = stringToType(typMember, strValue);

                            objChild = objTarget.GetType().InvokeMember((string) drCurrentRow["Property"], 
                                                                        BindingFlags.SetProperty | 
                                                                        BindingFlags.Instance |
                                                                        BindingFlags.Public |
                                                                        BindingFlags.NonPublic , 
                                                                        null, objTarget , new object[] { objValue } );
                        }
                        else
                        {
                            // The getter must return a non-null object, since the nested call uses
                            // it as its target.
                            objChild = objTarget.GetType().InvokeMember((string) drCurrentRow["Property"], 
                                                                        BindingFlags.GetProperty |
                                                                        BindingFlags.Instance |
                                                                        BindingFlags.Public |
                                                                        BindingFlags.NonPublic , 
                                                                        null, objTarget , null );
                            intIndex = intIndex + 1;
                            setObjectMembers(objChild, dtSource, ref intIndex);
                        }
                    }
                }

                // A following row below the level this call handles (that of its first row) ends
                // this nesting depth and returns control to the caller.
                if (intIndex + 1 < dtSource.Rows.Count )
                    if ( intLevel > (int) dtSource.Rows[intIndex + 1]["Level"])
                        return;

                // This increment and the level check above end each call right after its last row.
                // Example: row 5 at Level 2 followed by row 6 at Level 0. The level-2 call returns
                // with intIndex 5, the level-1 caller sees 1 > 0 and returns too, and the level-0
                // call advances to row 6.
                intIndex = intIndex + 1;
            }
        }

        /// <summary>
        /// Converts the value as per the objType.
        /// </summary>
        /// <param name="typMember"></param>
        /// <param name="strValue"></param>
        /// <returns></returns>
        private static Object stringToType(Type typMember, string strValue)
        {
            // Types are compared by their full names, so a member of type long or char falls
            // through to Convert.ChangeType. A null strValue stays null for a string member and
            // throws for the other types handled here.
            object objValue; 

            if (typMember.IsEnum)
            {
                EnumConverter converter = new EnumConverter(typMember);

                // An enum member's Value holds its name as text, and EnumConverter turns that name
                // back into the value.
                objValue = converter.ConvertFrom(strValue);

            }
            else if (typMember.ToString() == typeof(Boolean).ToString())
                objValue = bool.Parse(strValue);

            else if (typMember.ToString() == typeof(Int32).ToString())
                objValue = Int32.Parse(strValue);

            else if (typMember.ToString() == typeof(float).ToString())
                objValue = float.Parse(strValue);

            else if (typMember.ToString() == typeof(double).ToString())
                objValue = double.Parse(strValue);

            else
                objValue = Convert.ChangeType(strValue, typMember);
            
            return objValue;
        }
    }
}
