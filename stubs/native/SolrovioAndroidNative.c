/*
 * A stand-in for the native engine (libSolrovioAndroidNative), not the engine itself.
 *
 * It exports what LansaNix_NativePINVOKE calls, so the C# side runs off the device: views keep their
 * state and a blank bitmap (nothing is rendered), pages are read through the app's FileHandler, and a
 * page's inline <script> blocks run on Debian's duktape, with console, dialogs and the engine object
 * (on, call, trigger). One UI system per process; every call runs on the caller's thread.
 * Stub_Touch is the device: the example or a test calls it in the device's place.
 */
#define _GNU_SOURCE
#include <duktape.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The values of the C# enums. */
enum { S_Info, S_Warning, S_Error };
enum { SET_SDKVersionMismatch };
enum { VET_ScriptError, VET_CallFailed };
enum { VIS_Unfocused, VIS_Focused };
enum { ML_TIP, ML_INFO, ML_WARNING, ML_ERROR };
enum { JSMT_Alert, JSMT_Confirm, JSMT_Prompt };
/* The tags of the binding blob. */
enum { T_Null, T_Boolean, T_Integer, T_Number, T_String, T_Array };

#define SDK_MAJOR 1

typedef void *Id;

typedef struct { int iOS_UseURLCache; unsigned iOS_URLMemoryCacheSize, iOS_URLDiskCacheSize; } SystemSettings;
typedef struct { int ErrorCode; char *Error; int OSError; } SystemError;
typedef struct { int ErrorCode; char *Error; } ViewError;
typedef struct {
  int ShowImmediately, InitialInputState, Width, Height, X, Y, SupportClickThrough, IsTransparent, ScaleToFit,
      EnableWebGLSupport, IsSurfaceView, ForceSoftwareRendering, ResizeOnRotation, IgnoreDisplayDensity,
      EnableViewportMetaTag;
} ViewInfo;

/* Directors: the C# callbacks, each given the director's own pointer last. */
typedef struct { void (*WriteLog)(int, const char *, unsigned, Id); void (*Assert)(const char *, Id); } ILogHandler;
typedef struct {
  void (*SystemReady)(Id);
  void (*OnError)(SystemError *, Id);
  void (*OnSoftwareKeyboardVisibilityChanged)(int, Id);
} EventListener;
typedef struct { void (*ReadFile)(const char *, void *, Id); } FileHandler;
typedef struct {
  void (*Release)(Id);
  void (*OnViewCreated)(void *, Id);
  void (*OnFinishLoad)(int, const char *, int, int, void *, Id);
  void (*OnFailLoad)(int, const char *, int, const char *, Id);
  void (*OnURLRequest)(const char *, void *, Id);
  void (*OnReadyForBindings)(int, const char *, int, Id);
  void (*OnBindingsReleased)(int, const char *, int, Id);
  void (*OnError)(ViewError *, Id);
  void (*OnScriptMessage)(int, const char *, const char *, int, Id);
  void (*OnCallback)(const char *, const unsigned char *, Id);
  void (*OnJavaScriptMessage)(const char *, const char *, const char *, int, Id);
  void (*OnNewTouchEvent)(int, int, int, int, Id);
  void (*OnBitmapReady)(void *, int, Id);
} ViewListener;

typedef void (*ManagedCallback)(int id, const unsigned char *data, double callId);
typedef void (*BindingsCallback)(unsigned binderId, int frameId, int isMainFrame);
typedef void (*ExceptionArgumentCallback)(const char *message, const char *paramName);

typedef struct View View;
typedef struct Binding { char *name; int event; ManagedCallback thunk; int id; struct Binding *next; } Binding;
typedef struct { View *view; int pending; } URLResponse;
typedef struct { View *view; int pending; unsigned char *data; unsigned size; } ResourceResponse;
typedef struct { View *view; BindingsCallback ready, released; unsigned readyId, releasedId; } DotNetBinder;

struct View {
  unsigned id;
  ViewListener *listener;
  int width, height, x, y, showing, started, transparent, clickThrough, inputState, intercept, destroyed;
  char *requested, *loaded, *failed, *pending;
  int pendingIndex; /* the history entry the pending load goes to, -1 for a new one */
  char **history;
  int historyCount, historyIndex;
  unsigned char *bitmap;
  URLResponse urlResponse;
  ResourceResponse resource;
  DotNetBinder binder;
  duk_context *ctx;
  Binding *bindings;
  /* The bound call that waits for its result. */
  int calling;
  double callId;
  unsigned char *result;
  char *scriptError;
  View *next;
};

typedef struct { SystemSettings settings; EventListener *listener; FileHandler *files; int ready; View *views; } UISystem;

static UISystem *sys;
static ILogHandler *logger;
static ExceptionArgumentCallback argumentNull;
static unsigned lastViewId;
static double lastCallId;

/* Tells the view's listener, unless the view is gone. */
#define TELL(v, event, ...) \
  do { \
    ViewListener *listener_ = (v)->listener; \
    if (listener_ && !(v)->destroyed) listener_->event(__VA_ARGS__ __VA_OPT__(,) listener_); \
  } while (0)

static char *copy_text(const char *text) { return text ? strdup(text) : NULL; }

static void set(char **field, const char *value) {
  char *copy = copy_text(value);
  free(*field);
  *field = copy;
}

static void log_line(int severity, const char *format, ...) {
  char text[512];
  va_list args;
  if (!logger) return;
  va_start(args, format);
  vsnprintf(text, sizeof text, format, args);
  va_end(args);
  logger->WriteLog(severity, text, (unsigned)strlen(text), logger);
}

/* A caller broke a rule of the engine. */
static void engine_assert(const char *message) {
  if (logger) logger->Assert(message, logger);
}

/* Plain data. */

#define FIELD(S, T, N) \
  T S##_##N##_get(S *p) { return p->N; } \
  void S##_##N##_set(S *p, T value) { p->N = value; }
#define TEXT_FIELD(S, N) \
  char *S##_##N##_get(S *p) { return copy_text(p->N); } \
  void S##_##N##_set(S *p, const char *value) { set(&p->N, value); }

void *new_SystemSettings(void) { return calloc(1, sizeof(SystemSettings)); }
void delete_SystemSettings(SystemSettings *p) { free(p); }
FIELD(SystemSettings, int, iOS_UseURLCache)
FIELD(SystemSettings, unsigned, iOS_URLMemoryCacheSize)
FIELD(SystemSettings, unsigned, iOS_URLDiskCacheSize)

void *new_SystemError(void) { return calloc(1, sizeof(SystemError)); }
void delete_SystemError(SystemError *p) { free(p->Error); free(p); }
FIELD(SystemError, int, ErrorCode)
TEXT_FIELD(SystemError, Error)
FIELD(SystemError, int, OSError)

void *new_ViewError(void) { return calloc(1, sizeof(ViewError)); }
void delete_ViewError(ViewError *p) { free(p->Error); free(p); }
FIELD(ViewError, int, ErrorCode)
TEXT_FIELD(ViewError, Error)

void *new_ViewInfo(void) {
  ViewInfo *p = calloc(1, sizeof(ViewInfo));
  p->EnableWebGLSupport = p->ResizeOnRotation = p->EnableViewportMetaTag = 1;
  return p;
}
void delete_ViewInfo(ViewInfo *p) { free(p); }
FIELD(ViewInfo, int, ShowImmediately)
FIELD(ViewInfo, int, InitialInputState)
FIELD(ViewInfo, int, Width)
FIELD(ViewInfo, int, Height)
FIELD(ViewInfo, int, X)
FIELD(ViewInfo, int, Y)
FIELD(ViewInfo, int, SupportClickThrough)
FIELD(ViewInfo, int, IsTransparent)
FIELD(ViewInfo, int, ScaleToFit)
FIELD(ViewInfo, int, EnableWebGLSupport)
FIELD(ViewInfo, int, IsSurfaceView)
FIELD(ViewInfo, int, ForceSoftwareRendering)
FIELD(ViewInfo, int, ResizeOnRotation)
FIELD(ViewInfo, int, IgnoreDisplayDensity)
FIELD(ViewInfo, int, EnableViewportMetaTag)

/* Directors. */

void *new_ILogHandler(void) { return calloc(1, sizeof(ILogHandler)); }
void ILogHandler_director_connect(ILogHandler *p, void *writeLog, void *assert) {
  p->WriteLog = writeLog;
  p->Assert = assert;
}
void delete_ILogHandler(ILogHandler *p) {
  if (logger == p) logger = NULL;
  free(p);
}

void *new_EventListener(void) { return calloc(1, sizeof(EventListener)); }
void EventListener_director_connect(EventListener *p, void *systemReady, void *onError, void *keyboard) {
  p->SystemReady = systemReady;
  p->OnError = onError;
  p->OnSoftwareKeyboardVisibilityChanged = keyboard;
}
void delete_EventListener(EventListener *p) {
  if (sys && sys->listener == p) sys->listener = NULL;
  free(p);
}

void *new_FileHandler(void) { return calloc(1, sizeof(FileHandler)); }
void FileHandler_director_connect(FileHandler *p, void *readFile) { p->ReadFile = readFile; }
void delete_FileHandler(FileHandler *p) {
  if (sys && sys->files == p) sys->files = NULL;
  free(p);
}

void *new_ViewListenerBase(void) { return calloc(1, sizeof(ViewListener)); }
void *new_ViewListener(void) { return calloc(1, sizeof(ViewListener)); }
void *ViewListener_SWIGUpcast(void *p) { return p; }
void ViewListenerBase_director_connect(ViewListener *p, void *d0, void *d1, void *d2, void *d3, void *d4, void *d5,
                                       void *d6, void *d7, void *d8, void *d9, void *d10, void *d11, void *d12) {
  ViewListener callbacks = { d0, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d11, d12 };
  *p = callbacks;
}
void ViewListener_director_connect(ViewListener *p, void *d0, void *d1, void *d2, void *d3, void *d4, void *d5,
                                   void *d6, void *d7, void *d8, void *d9, void *d10, void *d11, void *d12) {
  ViewListenerBase_director_connect(p, d0, d1, d2, d3, d4, d5, d6, d7, d8, d9, d10, d11, d12);
}
void delete_ViewListenerBase(ViewListener *p) {
  for (View *v = sys ? sys->views : NULL; v; v = v->next)
    if (v->listener == p) v->listener = NULL;
  free(p);
}
void delete_ViewListener(ViewListener *p) { delete_ViewListenerBase(p); }

void SWIGRegisterExceptionArgumentCallbacks_LansaNix_Native(ExceptionArgumentCallback argumentNullCallback) {
  argumentNull = argumentNullCallback;
}

/* The binding blob. */

typedef struct { unsigned char *data; size_t size, capacity; } Blob;

static void put(Blob *b, const void *bytes, size_t size) {
  if (b->size + size > b->capacity) {
    b->capacity = (b->size + size) * 2;
    b->data = realloc(b->data, b->capacity);
  }
  memcpy(b->data + b->size, bytes, size);
  b->size += size;
}

static void put_tag(Blob *b, unsigned char tag) { put(b, &tag, 1); }

static void encode(Blob *b, duk_context *ctx, duk_idx_t index) {
  index = duk_normalize_index(ctx, index);
  if (duk_is_boolean(ctx, index)) {
    unsigned char value = (unsigned char)duk_get_boolean(ctx, index);
    put_tag(b, T_Boolean);
    put(b, &value, 1);
  } else if (duk_is_number(ctx, index)) {
    double number = duk_get_number(ctx, index);
    if (number >= INT32_MIN && number <= INT32_MAX && number == (int32_t)number) {
      int32_t integer = (int32_t)number;
      put_tag(b, T_Integer);
      put(b, &integer, 4);
    } else {
      put_tag(b, T_Number);
      put(b, &number, 8);
    }
  } else if (duk_is_string(ctx, index)) {
    duk_size_t length;
    const char *text = duk_get_lstring(ctx, index, &length);
    int32_t size = (int32_t)length;
    put_tag(b, T_String);
    put(b, &size, 4);
    put(b, text, length);
  } else if (duk_is_array(ctx, index)) {
    int32_t count = (int32_t)duk_get_length(ctx, index);
    put_tag(b, T_Array);
    put(b, &count, 4);
    for (int32_t i = 0; i < count; i++) {
      duk_get_prop_index(ctx, index, (duk_uarridx_t)i);
      encode(b, ctx, -1);
      duk_pop(ctx);
    }
  } else {
    put_tag(b, T_Null);
  }
}

/* The values on the stack from first on, behind an int64 size and an int32 count. */
static unsigned char *encode_arguments(duk_context *ctx, duk_idx_t first) {
  Blob b = { 0 };
  int64_t size = 0;
  int32_t count = duk_get_top(ctx) - first;
  put(&b, &size, 8);
  put(&b, &count, 4);
  for (duk_idx_t i = first; i < duk_get_top(ctx); i++) encode(&b, ctx, i);
  size = (int64_t)b.size;
  memcpy(b.data, &size, 8);
  return b.data;
}

static const unsigned char *decode(duk_context *ctx, const unsigned char *p) {
  int32_t n;
  double number;
  switch (*p++) {
  case T_Boolean:
    duk_push_boolean(ctx, *p++);
    break;
  case T_Integer:
    memcpy(&n, p, 4);
    p += 4;
    duk_push_int(ctx, n);
    break;
  case T_Number:
    memcpy(&number, p, 8);
    p += 8;
    duk_push_number(ctx, number);
    break;
  case T_String:
    memcpy(&n, p, 4);
    duk_push_lstring(ctx, (const char *)p + 4, (duk_size_t)n);
    p += 4 + n;
    break;
  case T_Array:
    memcpy(&n, p, 4);
    p += 4;
    duk_push_array(ctx);
    for (int32_t i = 0; i < n; i++) {
      p = decode(ctx, p);
      duk_put_prop_index(ctx, -2, (duk_uarridx_t)i);
    }
    break;
  default:
    duk_push_null(ctx);
  }
  return p;
}

/* The page's script. */

static View *view_of(duk_context *ctx) {
  duk_memory_functions functions;
  duk_get_memory_functions(ctx, &functions);
  return functions.udata;
}

static const char *current_path(View *v) { return v->historyCount ? v->history[v->historyIndex] : ""; }

static void report_error(View *v, int code, const char *message) {
  ViewError error = { code, (char *)message };
  log_line(S_Warning, "view %u: %s", v->id, message);
  TELL(v, OnError, &error);
}

/* Runs code as if it stood at line of the page; an uncaught error goes to OnError. */
static void run(View *v, const char *code, size_t length, int line) {
  duk_context *ctx = v->ctx;
  char *source = malloc(line - 1 + length + 1);
  memset(source, '\n', line - 1);
  memcpy(source + line - 1, code, length);
  duk_push_string(ctx, current_path(v));
  if (duk_pcompile_lstring_filename(ctx, 0, source, line - 1 + length) != 0 || duk_pcall(ctx, 0) != 0)
    report_error(v, VET_ScriptError, duk_safe_to_string(ctx, -1));
  duk_pop(ctx);
  free(source);
}

static const char *text_argument(duk_context *ctx, duk_idx_t index) {
  return duk_is_undefined(ctx, index) ? "" : duk_safe_to_string(ctx, index);
}

static duk_ret_t js_console(duk_context *ctx) {
  View *v = view_of(ctx);
  int line;
  duk_push_string(ctx, " ");
  duk_insert(ctx, 0);
  duk_join(ctx, duk_get_top(ctx) - 1);
  duk_inspect_callstack_entry(ctx, -2);
  duk_get_prop_string(ctx, -1, "lineNumber");
  line = duk_get_int(ctx, -1);
  TELL(v, OnScriptMessage, duk_get_current_magic(ctx), duk_get_string(ctx, 0), current_path(v), line);
  return 0;
}

/* alert, confirm and prompt: no one can answer, so confirm is false and prompt null. */
static duk_ret_t js_dialog(duk_context *ctx) {
  View *v = view_of(ctx);
  int type = duk_get_current_magic(ctx);
  TELL(v, OnJavaScriptMessage, text_argument(ctx, 0), type == JSMT_Prompt ? text_argument(ctx, 1) : "", current_path(v), type);
  if (type == JSMT_Alert) return 0;
  if (type == JSMT_Confirm) duk_push_false(ctx);
  else duk_push_null(ctx);
  return 1;
}

static Binding *find_binding(View *v, const char *name, int event) {
  for (Binding *b = v->bindings; b; b = b->next)
    if (b->event == event && !strcmp(b->name, name)) return b;
  return NULL;
}

/* engine.call(name, ...) (magic 0) and engine.trigger(name, ...) (magic 1). */
static duk_ret_t js_call(duk_context *ctx) {
  View *v = view_of(ctx);
  int event = duk_get_current_magic(ctx);
  const char *name = duk_require_string(ctx, 0);
  Binding *b = find_binding(v, name, event);
  unsigned char *data, *result;
  char message[512], *error;
  int calling = v->calling;
  double callId = v->callId;
  unsigned char *outerResult = v->result;
  char *outerError = v->scriptError;

  if (!b && event) {
    data = encode_arguments(ctx, 1);
    TELL(v, OnCallback, name, data);
    free(data);
    return 0;
  }
  if (!b) {
    snprintf(message, sizeof message, "no binding named %s", name);
    report_error(v, VET_CallFailed, message);
    return duk_error(ctx, DUK_ERR_ERROR, "%s", message);
  }
  data = encode_arguments(ctx, 0);
  v->calling = 1;
  v->callId = ++lastCallId;
  v->result = NULL;
  v->scriptError = NULL;
  b->thunk(b->id, data, v->callId);
  free(data);
  result = v->result;
  error = v->scriptError;
  v->calling = calling;
  v->callId = callId;
  v->result = outerResult;
  v->scriptError = outerError;

  if (error) {
    snprintf(message, sizeof message, "%s", error);
    free(error);
    free(result);
    report_error(v, VET_CallFailed, message);
    return duk_error(ctx, DUK_ERR_ERROR, "%s", message);
  }
  if (!result || event) {
    free(result);
    return 0;
  }
  decode(ctx, result);
  free(result);
  return 1;
}

static const char *prelude =
  "var engine = { handlers: {},"
  " on: function (name, handler) { (this.handlers[name] = this.handlers[name] || []).push(handler); },"
  " fire: function (name) {"
  "  var args = Array.prototype.slice.call(arguments, 1), list = this.handlers[name] || [];"
  "  for (var i = 0; i < list.length; i++) list[i].apply(null, args); } };";

static void push_function(duk_context *ctx, const char *name, duk_c_function function, duk_idx_t arguments, int magic) {
  duk_push_c_function(ctx, function, arguments);
  duk_set_magic(ctx, -1, magic);
  duk_put_prop_string(ctx, -2, name);
}

static void free_bindings(View *v) {
  while (v->bindings) {
    Binding *next = v->bindings->next;
    free(v->bindings->name);
    free(v->bindings);
    v->bindings = next;
  }
}

/* Frees the page's context and its bindings: the binder hears it first, then the listener. */
static void release_context(View *v) {
  if (!v->ctx) return;
  duk_destroy_heap(v->ctx);
  v->ctx = NULL;
  free_bindings(v);
  if (v->binder.released) v->binder.released(v->binder.releasedId, 0, 1);
  TELL(v, OnBindingsReleased, 0, current_path(v), 1);
}

static void new_context(View *v) {
  duk_context *ctx = duk_create_heap(NULL, NULL, NULL, v, NULL);
  v->ctx = ctx;
  free_bindings(v);
  duk_eval_string_noresult(ctx, prelude);
  duk_push_global_object(ctx);
  duk_push_object(ctx);
  push_function(ctx, "log", js_console, DUK_VARARGS, ML_INFO);
  push_function(ctx, "info", js_console, DUK_VARARGS, ML_INFO);
  push_function(ctx, "warn", js_console, DUK_VARARGS, ML_WARNING);
  push_function(ctx, "error", js_console, DUK_VARARGS, ML_ERROR);
  duk_put_prop_string(ctx, -2, "console");
  push_function(ctx, "alert", js_dialog, 1, JSMT_Alert);
  push_function(ctx, "confirm", js_dialog, 1, JSMT_Confirm);
  push_function(ctx, "prompt", js_dialog, 2, JSMT_Prompt);
  duk_get_prop_string(ctx, -1, "engine");
  push_function(ctx, "call", js_call, DUK_VARARGS, 0);
  push_function(ctx, "trigger", js_call, DUK_VARARGS, 1);
  duk_pop_2(ctx);
  if (v->binder.ready) v->binder.ready(v->binder.readyId, 0, 1);
  TELL(v, OnReadyForBindings, 0, current_path(v), 1);
}

/* Calls the page's engine.on handlers for name with the count values at data. */
static void fire(View *v, const char *name, unsigned count, const unsigned char *data) {
  duk_context *ctx = v->ctx;
  if (!ctx) return;
  duk_get_global_string(ctx, "engine");
  duk_get_prop_string(ctx, -1, "fire");
  duk_swap_top(ctx, -2);
  duk_push_string(ctx, name);
  for (unsigned i = 0; i < count; i++) data = decode(ctx, data);
  if (duk_pcall_method(ctx, (duk_idx_t)count + 1) != 0) report_error(v, VET_ScriptError, duk_safe_to_string(ctx, -1));
  duk_pop(ctx);
}

/* Loading. */

static void fail(View *v, const char *reason) {
  set(&v->failed, v->pending);
  log_line(S_Warning, "view %u: %s failed: %s", v->id, v->failed, reason);
  TELL(v, OnFailLoad, 0, v->failed, 1, reason);
}

static void read_page(View *v, const char *url) {
  set(&v->pending, url);
  if (!sys || !sys->files) {
    fail(v, "no FileHandler");
    return;
  }
  v->resource.pending = 1;
  sys->files->ReadFile(v->pending, &v->resource, sys->files);
}

static void load(View *v, const char *path, int historyIndex) {
  if (v->destroyed) return;
  v->started = 1;
  set(&v->pending, path);
  set(&v->requested, v->pending);
  v->pendingIndex = historyIndex;
  v->urlResponse.pending = v->resource.pending = 0;
  log_line(S_Info, "view %u: loading %s", v->id, v->pending);
  if (v->intercept) {
    v->urlResponse.pending = 1;
    TELL(v, OnURLRequest, v->pending, &v->urlResponse);
  } else {
    read_page(v, v->pending);
  }
}

/* A page's bytes arrived: a new context runs its inline scripts. */
static void finish(View *v, const char *page, size_t size) {
  char *url = copy_text(v->pending), length[24];
  const char *header[2] = { "Content-Length", length };
  struct { const char **header; int count; } headers = { header, 1 };
  const char *end = page + size, *p = page;

  release_context(v);
  set(&v->loaded, url);
  if (v->pendingIndex < 0) {
    while (v->historyCount > v->historyIndex + 1) free(v->history[--v->historyCount]);
    v->history = realloc(v->history, (v->historyCount + 1) * sizeof(char *));
    v->history[v->historyCount++] = copy_text(url);
    v->historyIndex = v->historyCount - 1;
  } else {
    v->historyIndex = v->pendingIndex;
  }
  log_line(S_Info, "view %u: loaded %s", v->id, url);
  new_context(v);
  while (v->ctx && p && (p = memmem(p, end - p, "<script", 7)) && (p = memchr(p, '>', end - p))) {
    const char *code = ++p, *close = memmem(code, end - code, "</script>", 9);
    int line = 1;
    for (const char *c = page; c < code; c++) line += *c == '\n';
    if (!close) close = end;
    run(v, code, close - code, line);
    p = close;
  }
  snprintf(length, sizeof length, "%zu", size);
  TELL(v, OnFinishLoad, 0, url, 1, 200, &headers);
  TELL(v, OnBitmapReady, v->bitmap, v->width * v->height * 4);
  free(url);
}

static int answer(int *pending) {
  if (!*pending) {
    engine_assert("a response was answered with no request waiting");
    return 0;
  }
  *pending = 0;
  return 1;
}

void URLResponse_AllowRequest(URLResponse *r) {
  if (answer(&r->pending)) read_page(r->view, r->view->pending);
}
void URLResponse_RedirectRequest(URLResponse *r, const char *url) {
  if (answer(&r->pending)) read_page(r->view, url);
}
void URLResponse_DenyRequest(URLResponse *r) {
  if (answer(&r->pending)) fail(r->view, "the request was denied");
}
/* Responses belong to their view. */
void delete_URLResponse(URLResponse *r) { (void)r; }

void *ResourceResponse_GetBuffer(ResourceResponse *r, unsigned size) {
  if (!r->pending) {
    engine_assert("a buffer was asked for with no request waiting");
    return NULL;
  }
  free(r->data);
  r->data = malloc(size ? size : 1);
  r->size = size;
  return r->data;
}
void ResourceResponse_SignalSuccess(ResourceResponse *r) {
  unsigned char *data = r->data;
  unsigned size = r->size;
  if (!answer(&r->pending)) return;
  r->data = NULL;
  r->size = 0;
  finish(r->view, (const char *)data, size);
  free(data);
}
void ResourceResponse_SignalFailure(ResourceResponse *r) {
  if (answer(&r->pending)) fail(r->view, "the file could not be read");
}
void delete_ResourceResponse(ResourceResponse *r) { (void)r; }

/* The UI system. */

void *InitializeUISystem(int sdkVersion, SystemSettings *settings, EventListener *listener, ILogHandler *log,
                         FileHandler *files, void *allocator) {
  (void)allocator;
  logger = log;
  if (sdkVersion >> 12 != SDK_MAJOR) {
    char message[128];
    SystemError error = { SET_SDKVersionMismatch, message, 0 };
    snprintf(message, sizeof message, "SDK version %d does not match the engine's version %d", sdkVersion >> 12, SDK_MAJOR);
    log_line(S_Error, "%s", message);
    if (listener) listener->OnError(&error, listener);
    return NULL;
  }
  sys = calloc(1, sizeof(UISystem));
  if (settings) sys->settings = *settings;
  sys->listener = listener;
  sys->files = files;
  log_line(S_Info, "UI system initialized");
  return sys;
}

void UISystem_Update(UISystem *s) {
  if (s != sys || s->ready) return;
  s->ready = 1;
  if (s->listener) s->listener->SystemReady(s->listener);
}

void View_Destroy(View *v);

int UISystem_Uninitialize(UISystem *s) {
  if (!s || s != sys) return 0;
  for (View *v = s->views; v; v = v->next) View_Destroy(v);
  free(s);
  sys = NULL;
  log_line(S_Info, "UI system uninitialized");
  logger = NULL;
  return 1;
}
void delete_UISystem(UISystem *s) { UISystem_Uninitialize(s); }

void UISystem_CreateView(UISystem *s, ViewInfo *info, const char *path, ViewListener *listener) {
  View *v;
  if (!info) {
    argumentNull("the view needs a ViewInfo", "info");
    return;
  }
  v = calloc(1, sizeof(View));
  v->id = ++lastViewId;
  v->listener = listener;
  v->width = info->Width;
  v->height = info->Height;
  v->x = info->X;
  v->y = info->Y;
  v->transparent = info->IsTransparent;
  v->clickThrough = info->SupportClickThrough;
  v->inputState = info->InitialInputState;
  v->bitmap = calloc((size_t)v->width * v->height * 4 + 1, 1);
  v->urlResponse.view = v->resource.view = v->binder.view = v;
  v->requested = copy_text(path);
  v->next = s->views;
  s->views = v;
  log_line(S_Info, "view %u created", v->id);
  TELL(v, OnViewCreated, v);
  v->showing = info->ShowImmediately;
  if (v->showing) load(v, path, -1);
}

/* Views. Destroy keeps the memory, so the C# wrapper stays safe to call. */

void View_Destroy(View *v) {
  if (v->destroyed) return;
  release_context(v);
  TELL(v, Release);
  v->destroyed = 1;
  log_line(S_Info, "view %u destroyed", v->id);
}
void delete_View(View *v) { View_Destroy(v); }

int View_GetWidth(View *v) { return v->width; }
int View_GetHeight(View *v) { return v->height; }
unsigned View_GetId(View *v) { return v->id; }
int View_IsShowing(View *v) { return v->showing; }
int View_IsTransparent(View *v) { return v->transparent; }
int View_SupportsClickThrough(View *v) { return v->clickThrough; }
int View_GetInputState(View *v) { return v->inputState; }
int View_HasLoadedEverything(View *v) { return !v->urlResponse.pending && !v->resource.pending; }
char *View_GetCurentViewPath(View *v) { return v->historyCount ? copy_text(current_path(v)) : NULL; }
char *View_GetLastRequestedPath(View *v) { return copy_text(v->requested); }
char *View_GetLastLoadedPath(View *v) { return copy_text(v->loaded); }
char *View_GetLastFailedPath(View *v) { return copy_text(v->failed); }

void View_SetShow(View *v, int show) {
  v->showing = show;
  if (show && !v->started) load(v, v->requested, -1);
}

void View_Move(View *v, unsigned x, unsigned y) {
  v->x = (int)x;
  v->y = (int)y;
}

void View_Resize(View *v, unsigned width, unsigned height) {
  v->width = (int)width;
  v->height = (int)height;
  free(v->bitmap);
  v->bitmap = calloc((size_t)width * height * 4 + 1, 1);
  TELL(v, OnBitmapReady, v->bitmap, v->width * v->height * 4);
}

/* The image is blank: nothing is rendered. */
int View_GetAsBitmap(View *v, void *buffer, int size) {
  if (size < v->width * v->height * 4) return 0;
  memset(buffer, 0, (size_t)v->width * v->height * 4);
  return 1;
}

void View_Load(View *v, const char *path) { load(v, path, -1); }
void View_Reload(View *v, int ignoreCache) {
  (void)ignoreCache;
  if (v->historyCount) load(v, current_path(v), v->historyIndex);
}
void View_GoBack(View *v) {
  if (v->historyIndex > 0) load(v, v->history[v->historyIndex - 1], v->historyIndex - 1);
}
void View_GoForward(View *v) {
  if (v->historyIndex + 1 < v->historyCount) load(v, v->history[v->historyIndex + 1], v->historyIndex + 1);
}
void View_InterceptURLRequests(View *v, int intercept) { v->intercept = intercept; }

void View_SetInputState(View *v, int state) {
  int was = v->inputState == VIS_Focused, now = state == VIS_Focused;
  v->inputState = state;
  if (was != now && sys && sys->listener) sys->listener->OnSoftwareKeyboardVisibilityChanged(now, sys->listener);
}

/* A key reaches the focused page as the event "key" (state, character). */
void View_DispatchKeyEventInternal(View *v, int state, int character) {
  unsigned char data[10] = { T_Integer };
  if (v->inputState != VIS_Focused) return;
  memcpy(data + 1, &state, 4);
  data[5] = T_Integer;
  memcpy(data + 6, &character, 4);
  fire(v, "key", 2, data);
}

void View_ExecuteScript(View *v, const char *script) {
  if (v->ctx) run(v, script, strlen(script), 1);
}

void View_TriggerEvent(View *v, const char *name) { fire(v, name, 0, NULL); }

static void bind(View *v, const char *name, ManagedCallback thunk, int id, int event) {
  Binding *b = find_binding(v, name, event);
  if (!b) {
    b = calloc(1, sizeof(Binding));
    b->name = copy_text(name);
    b->event = event;
    b->next = v->bindings;
    v->bindings = b;
  }
  b->thunk = thunk;
  b->id = id;
}
void View_BindCallInternal(View *v, const char *name, ManagedCallback thunk, int id) { bind(v, name, thunk, id, 0); }
void View_RegisterForEventInternal(View *v, const char *name, ManagedCallback thunk, int id) { bind(v, name, thunk, id, 1); }

/* Fails the bound call that waits; the first error counts. */
void View_SetScriptError(View *v, int error, const char *message) {
  (void)error;
  if (!v->calling) engine_assert("a script error was set with no call waiting");
  else if (!v->scriptError) v->scriptError = copy_text(message);
}

void *View_GetBinder(View *v) { return &v->binder; }

/* Device input: the device's touch reaches the view's listener. */
void Stub_Touch(View *v, int fingerId, int phase, int x, int y) { TELL(v, OnNewTouchEvent, fingerId, phase, x, y); }

/* The binder. */

void delete_DotNetBinder(DotNetBinder *b) { (void)b; }

void DotNetBinder_SetBindingsReadyCallback(DotNetBinder *b, BindingsCallback callback, unsigned binderId) {
  b->ready = callback;
  b->readyId = binderId;
}
void DotNetBinder_SetBindingsReleasedCallback(DotNetBinder *b, BindingsCallback callback, unsigned binderId) {
  b->released = callback;
  b->releasedId = binderId;
}

/* data holds count values. */
void DotNetBinder_RawEvent(DotNetBinder *b, const char *name, unsigned count, unsigned size, const unsigned char *data) {
  (void)size;
  fire(b->view, name, count, data);
}

/* data holds the call id as a number, then the result. */
void DotNetBinder_RawResult(DotNetBinder *b, unsigned size, const unsigned char *data) {
  View *v = b->view;
  double callId;
  memcpy(&callId, data + 1, 8);
  if (!v->calling || v->result || data[0] != T_Number || callId != v->callId) {
    engine_assert("a result was sent with no call waiting");
    return;
  }
  v->result = malloc(size - 9);
  memcpy(v->result, data + 9, size - 9);
}
