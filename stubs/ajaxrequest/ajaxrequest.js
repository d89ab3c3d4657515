// Stand-in for ajaxrequest.js, the AJAXRequest library that pages include from ../Images/ (not in the repository):
// new AJAXRequest().get(url, callback) sends a GET and hands the finished request to callback.
function AJAXRequest() {
  this.get = function (url, callback) {
    var x = new XMLHttpRequest();
    x.open('GET', url, true);
    x.onreadystatechange = function () { if (x.readyState == 4) callback(x); };
    x.send(null);
  };
}
