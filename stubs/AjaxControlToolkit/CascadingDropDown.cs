// Stand-in for AjaxControlToolkit's CascadingDropDown (the toolkit is not served by NuGet): fills its target
// drop-down on the client from the page's web service (ServicePath/ServiceMethod, JSON as ASP.NET AJAX speaks it),
// with the choices of its parent lists, and gives the chosen value back to the server on postback.
using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public class CascadingDropDownNameValue
    {
        public string name;
        public string value;

        public CascadingDropDownNameValue(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    public class CascadingDropDown : Control
    {
        public string TargetControlID { get; set; }
        public string ParentControlID { get; set; }
        public string Category { get; set; }
        public string PromptText { get; set; }
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        public string SelectedValue { get; set; }

        /// <summary>"Company:1;Dept:2;" -> {Company=1, Dept=2}</summary>
        public static StringDictionary ParseKnownCategoryValuesString(string knownCategoryValuesString)
        {
            StringDictionary dictionary = new StringDictionary();
            foreach (string pair in (knownCategoryValuesString ?? "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(':');
                if (kv.Length == 2) dictionary[kv[0]] = kv[1];
            }
            return dictionary;
        }

        DropDownList Target
        {
            get { return (DropDownList)NamingContainer.FindControl(TargetControlID); }
        }

        string StateField
        {
            get { return Target.UniqueID + "$cdd"; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.PreLoad += GiveBackTheChoice;
        }

        // the list was filled on the client: give the posted choice back to the target list ("value:::text"), even an empty one,
        // once the list's view state (the choice of the postback before) is loaded
        void GiveBackTheChoice(object sender, EventArgs e)
        {
            string state = Page.Request.Form[StateField];
            if (Page.IsPostBack && state != null)
            {
                string[] parts = state.Split(new string[] { ":::" }, StringSplitOptions.None);
                Target.Items.Clear();
                Target.Items.Add(new ListItem(parts.Length > 1 ? parts[1] : parts[0], parts[0]));
                if (SelectedValue == null) SelectedValue = parts[0];
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (!Target.Visible) return;
            Page.ClientScript.RegisterClientScriptBlock(typeof(CascadingDropDown), "cdd", Script, true);
            Page.ClientScript.RegisterHiddenField(StateField, "");
            string parent = ParentControlID == null ? "" : NamingContainer.FindControl(ParentControlID).ClientID;
            // Apostrophes are removed from the selected value before it goes into the script, so a
            // value that contains one never matches an option and is not preselected in this stub,
            // whereas the toolkit hands such values to the client intact.
            Page.ClientScript.RegisterStartupScript(typeof(CascadingDropDown), ClientID, string.Format(
                "cddAdd('{0}','{1}','{2}','{3}','{4}','{5}','{6}');", Target.ClientID, parent, Category, PromptText,
                ResolveUrl(ServicePath) + "/" + ServiceMethod, StateField, (SelectedValue ?? "").Replace("'", "")), true);
        }

        const string Script = @"
var cdd = {};
function cddAdd(id, parent, category, prompt, url, state, selected) {
  cdd[id] = { parent: parent, category: category, prompt: prompt, url: url, state: state, selected: selected };
  var list = document.getElementById(id);
  list.onchange = function () { cddSave(id); for (var c in cdd) if (cdd[c].parent == id) cddFill(c); };
  if (!parent) cddFill(id);
}
function cddSave(id) {
  var list = document.getElementById(id), o = list.options[list.selectedIndex];
  document.getElementsByName(cdd[id].state)[0].value = o ? o.value + ':::' + o.text : '';
}
function cddFill(id) {
  var c = cdd[id], list = document.getElementById(id), known = '';
  for (var p = c.parent; p; p = cdd[p] ? cdd[p].parent : '') {
    var pl = document.getElementById(p);
    if (!pl.value) { list.options.length = 0; cddSave(id); return; }
    known = cdd[p].category + ':' + pl.value + ';' + known;
  }
  var x = new XMLHttpRequest();
  x.open('POST', c.url, true);
  x.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
  x.onreadystatechange = function () {
    if (x.readyState != 4) return;
    var r = JSON.parse(x.responseText), items = r.d || r;
    list.options.length = 0;
    if (c.prompt) list.options.add(new Option(c.prompt, ''));
    for (var i = 0; i < items.length; i++) {
      list.options.add(new Option(items[i].name, items[i].value));
      if (items[i].value == c.selected) list.selectedIndex = list.options.length - 1;
    }
    cddSave(id);
    for (var d in cdd) if (cdd[d].parent == id) cddFill(d);
  };
  x.send(JSON.stringify({ knownCategoryValues: known, category: c.category }));
}";
    }
}
