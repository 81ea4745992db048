/*
 * Plain data holders for activity types and their parameters. WBActivityTypeParameter has public
 * fields that can be changed at any time. WBActivityType sets its fields once in a constructor,
 * and its shorter constructor sets ChildNumber to None.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using System.Windows.Browser;

namespace WBDesignerProto4
{
    public class WBActivityTypeParameter
    {
        public string Name;
        public string Title;
        public string Value;
        public string Description;
        public WBValueType Type;
        public int StringLines;
        public List<System.Collections.DictionaryEntry> ValueOptions;
        public string RootPath;
        public string AllowChildrenTypes;
        public string SelectableTypes;
        public string ParametersToEraseAfterChange;
        public WBActivityParameterDirection Direction;
        public WBActivityParameterDataType DataType;
        public bool IsRequired;

        /// <summary>
        /// Leaves every field at its default: null references, StringLines 0, IsRequired false.
        /// </summary>
        public WBActivityTypeParameter() { }

        public WBActivityTypeParameter(string name, string title, string value, string description, WBValueType type, 
            string stringLines, List<System.Collections.DictionaryEntry> ValueOptions, string rootPath, string allowChildrenTypes,
            string selectableTypes, string parametersToEraseAfterChange, WBActivityParameterDirection direction, WBActivityParameterDataType dataType,
            bool isRequired)
        {
            this.Name = name;
            this.Title = title;
            this.Value = value;
            this.Description = description;
            this.Type = type;
            // The options list is stored by reference; the caller's list and this field are the
            // same object.
            this.ValueOptions = ValueOptions;
            this.RootPath = rootPath;
            this.AllowChildrenTypes = allowChildrenTypes;
            this.SelectableTypes = selectableTypes;
            this.ParametersToEraseAfterChange = parametersToEraseAfterChange;
            this.Direction = direction;
            this.DataType = dataType;
            // int.TryParse sets StringLines to 0 when the text is null or not a number. For
            // example, "3" gives 3, while "abc" or null gives 0.
            int.TryParse(stringLines, out this.StringLines);
            this.IsRequired = isRequired;
        }
    }

    public class WBActivityType
    {
        public readonly string Name;
        public readonly string NamespaceName;
        public readonly string Title;
        public readonly string Description;
        public readonly WBActivityChildNumbers ChildNumber;
        /// <summary>
        /// readonly only stops the field from being assigned again; the list's contents can still
        /// be changed.
        /// </summary>
        public readonly List<WBActivityTypeParameter> ParameterList;

        public WBActivityType(string name, string namespaceName, string title, string description, List<WBActivityTypeParameter> parameterList)
        {
            Name = name;
            NamespaceName = namespaceName;
            Title = title;
            Description = description;
            ParameterList = parameterList;
            // Types built with this constructor always get ChildNumber None.
            ChildNumber = WBActivityChildNumbers.None;
        }

        public WBActivityType(string name, string namespaceName, string title, string description, List<WBActivityTypeParameter> parameterList, WBActivityChildNumbers childNumber)
        {
            Name = name;
            NamespaceName = namespaceName;
            Title = title;
            Description = description;
            ParameterList = parameterList;
            ChildNumber = childNumber;
        }
    }
}
