import re
import sqlite3

import pytest
import requests

BASE = "http://127.0.0.1:8080"
DB = "/tmp/jobportal.db"


class Browser(requests.Session):
    """Opens pages and posts their form back, as a browser does."""

    def open(self, path):
        self.page = self.get(BASE + path, allow_redirects=False, timeout=120)
        return self.page

    def click(self, button, files=None):
        fields = dict(re.findall(r'<input type="hidden" name="(__\w+)" id="\w+" value="([^"]*)"', self.page.text))
        fields.update({button + ".x": "5", button + ".y": "5"})
        files = files or {"FileUpload1": ("", b"", "application/octet-stream")}
        self.page = self.post(self.page.url, data=fields, files=files, allow_redirects=False, timeout=120)
        return self.page


@pytest.fixture
def browser():
    with Browser() as b:
        yield b


@pytest.fixture
def db():
    with sqlite3.connect(DB, isolation_level=None) as connection:
        yield connection
