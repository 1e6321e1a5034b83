using System.ComponentModel.Composition;
using System.Windows.Controls;
using Zalvarex.ControlCenter.Client.IF;
using Zalvarex.ControlCenter.Client.Model;
using System.ComponentModel;

namespace Zalvarex.ControlCenter.Client.NavigationBar
{
   /// <summary>
   /// A container for the properties of a node.
   /// </summary>
   public class NodeProperties
   {
      #region Fields

      /// <summary>
      /// All fields start as empty strings, so the parameterless constructor yields a node with
      /// blank entries rather than nulls.
      /// </summary>
      private string _name = "";

      private string _alias = "";

      private string _description = "";

      private string _class = "";

      private string _status = "";

      private string _psev = "";

      private string _ssev = "";

      private string _site = "";
       

      #endregion
            
      /// <summary>
      /// Needed when an instance is created without values, for example to show an empty property
      /// view.
      /// </summary>
      public NodeProperties()
      {
      }

      /// <summary>
      /// Initialisies the NodeProperties.
      /// </summary>
      /// <param name="name"></param>
      /// <param name="alias"></param>
      /// <param name="description"></param>
      /// <param name="class_as_str"></param>
      /// <param name="status"></param>
      /// <param name="psev"></param>
      /// <param name="ssev"></param>
      public NodeProperties(
         string name, 
         string alias, 
         string description,
         string class_as_str,
         string status, 
         string psev, 
         string ssev,
         string site)
      {
         // Values are stored as given; a null argument stays null, unlike the empty-string
         // defaults.
         _name = name;
         _alias = alias;
         _description = description;
         _class = class_as_str;
         _status = status;
         _psev = psev;
         _ssev = ssev;
         _site = site;
      }

      /// <summary>
      /// Gets or sets the name of the current nodes.
      /// </summary>
      [Category("Selected Node")]
      [ReadOnly(true)]
      public string Name
      {
         get
         {
            return _name;
         }
         set
         {
            _name = value;
         }
      }

      /// <summary>
      /// Gets or sets the alias of the current nodes.
      /// </summary>
      [Category("Selected Node")]
      [ReadOnly(true)]      
      public string Alias
      {
         get
         {
            return _alias;
         }
         set
         {
            _alias = value;
         }
      }

      /// <summary>
      /// Gets or sets the description of the current nodes.
      /// </summary>
      [ReadOnly(true)]
      [Category("Selected Node")]
      public string Description
      {
         get
         {
            return _description;
         }
         set
         {
            _description = value;
         }
      }

      /// <summary>
      /// Gets or sets the class of the current nodes.
      /// </summary>
      [Category("Selected Node")]
      [ReadOnly(true)]
      public string Class
      {
         get
         {
            return _class;
         }
         set
         {
            _class = value;
         }
      }

      /// <summary>
      /// Gets or sets the site of the current node.
      /// </summary>
      [ReadOnly(true)]
      [Category("Selected Node")]
      public string Site
      {
         get
         {
            return _site;
         }
         set
         {
            _site = value;
         }
      }

      /// <summary>
      /// Gets or sets the worst status of the current nodes.
      /// </summary>
      [Category("Selected Node")]
      [ReadOnly(true)]
      public string Status
      {
         get
         {
            return _status;
         }
         set
         {
            _status = value;
         }
      }

      /// <summary>
      /// Gets or sets the highest primary severity of the current nodes.
      /// </summary>
      [ReadOnly(true)]
      [Category("Selected Node")]
      public string PSeverity
      {
         get
         {
            return _psev;
         }
         set
         {
            _psev = value;
         }
      }

      /// <summary>
      /// Gets or sets the highest secondary seveirty of the current nodes.
      /// </summary>
      [ReadOnly(true)]
      [Category("Selected Node")]
      public string SSeverity
      {
         get
         {
            return _ssev;
         }
         set
         {
            _ssev = value;
         }
      }
   }
}
