/* Stand-in for kernel32's GetPrivateProfileStringW (the add-in's DllImport("kernel32.dll", CharSet.Unicode)) on Linux:
   the value of a key in a section of an ini file ("[Section]", "Key=Value"; names without case), or the default.
   Strings are UTF-16, as Mono passes them; backslashes in the file's path are read as '/'.
   Built as libkernel32.so by TorveRioWordPlugin.csproj (gcc); TorveRioWordPlugin.dll.config maps kernel32.dll to it. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

/* UTF-16 (BMP) to UTF-8 */
static void narrow(const uint16_t *s, char *out, size_t size)
{
  size_t n = 0;
  for (; s && *s && n + 4 < size; s++) {
    if (*s < 0x80) {
      out[n++] = (char)*s;
    } else if (*s < 0x800) {
      out[n++] = (char)(0xC0 | *s >> 6);
      out[n++] = (char)(0x80 | (*s & 0x3F));
    } else {
      out[n++] = (char)(0xE0 | *s >> 12);
      out[n++] = (char)(0x80 | (*s >> 6 & 0x3F));
      out[n++] = (char)(0x80 | (*s & 0x3F));
    }
  }
  out[n] = 0;
}

/* UTF-8 to UTF-16 (BMP), at most size - 1 characters and a null; returns the count */
static uint32_t widen(const char *s, uint16_t *out, uint32_t size)
{
  uint32_t n = 0;
  const unsigned char *p = (const unsigned char *)s;
  while (*p && n + 1 < size) {
    if (*p < 0x80) {
      out[n++] = *p++;
    } else if ((*p & 0xE0) == 0xC0 && p[1]) {
      out[n++] = (uint16_t)((*p & 0x1F) << 6 | (p[1] & 0x3F));
      p += 2;
    } else if (p[1] && p[2]) {
      out[n++] = (uint16_t)((*p & 0x0F) << 12 | (p[1] & 0x3F) << 6 | (p[2] & 0x3F));
      p += 3;
    } else {
      break;
    }
  }
  if (size > 0) {
    out[n] = 0;
  }
  return n;
}

static char *trim(char *s)
{
  char *e = s + strlen(s);
  while (isspace((unsigned char)*s)) {
    s++;
  }
  while (e > s && isspace((unsigned char)e[-1])) {
    *--e = 0;
  }
  return s;
}

uint32_t GetPrivateProfileStringW(const uint16_t *appName, const uint16_t *keyName, const uint16_t *defaultValue,
  uint16_t *returnedString, uint32_t size, const uint16_t *fileName)
{
  char section[1024], key[1024], path[4096], line[4096], value[4096], *p, *e;
  int inSection = 0;
  FILE *f;
  narrow(appName, section, sizeof section);
  narrow(keyName, key, sizeof key);
  narrow(defaultValue, value, sizeof value);
  narrow(fileName, path, sizeof path);
  for (p = path; *p; p++) {
    if (*p == '\\') {
      *p = '/';
    }
  }
  f = fopen(path, "r");
  while (f && fgets(line, sizeof line, f)) {
    p = trim(line);
    if (*p == '[' && (e = strchr(p, ']'))) {
      *e = 0;
      inSection = strcasecmp(trim(p + 1), section) == 0;
    } else if (inSection && (e = strchr(p, '=')) != NULL) {
      *e = 0;
      if (strcasecmp(trim(p), key) == 0) {
        strcpy(value, trim(e + 1));
        break;
      }
    }
  }
  if (f) {
    fclose(f);
  }
  return widen(value, returnedString, size);
}
